/*
 * Reads a column as a boxed CLR value chosen by its PostgreSQL type name. SqlMapping uses it to
 * fill entity properties by column alias.
 */
namespace Postgresql.FileBrowser.Common
{
    using Npgsql;

    internal static class NpgsqlDataReaderExtension
    {
        public static object Get(this NpgsqlDataReader reader, string columnName)
        {
            // Resolves the column by name, which for entity reads is the property-name alias that
            // CreateCommand adds.
            return Get(reader, reader.GetOrdinal(columnName));
        }

        public static object Get(this NpgsqlDataReader reader, int ordinal)
        {
            // SQL NULL and any type name not listed in the switch both yield null.
            if (!reader.IsDBNull(ordinal))
            {
                switch (reader.GetPostgresType(ordinal).Name)
                {
                    case "integer":
                        return reader.GetInt32(ordinal);
                    case "character varying":
                        return reader.GetString(ordinal);
                    case "timestamp":
                        return reader.GetDateTime(ordinal);
                    case "oid":
                        // An oid column is read as uint, the type of the Loid properties.
                        return reader.GetFieldValue<uint>(ordinal);
                    case "boolean":
                        return reader.GetBoolean(ordinal);
                    case "bigint":
                        return reader.GetInt64(ordinal);
                    case "text":
                        return reader.GetString(ordinal);
                }
            }

            return null;
        }
    }
}
