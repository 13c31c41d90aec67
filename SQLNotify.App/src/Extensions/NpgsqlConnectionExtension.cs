/*
 * Runs a query on a connection the caller passes in, opening the connection first if it is not
 * open and closing it afterwards, even when the query fails.
 */
using Npgsql;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace SQLNotify.App.Extensions
{
    public static class NpgsqlConnectionExtension
    {
        /// <summary>Runs the query; each row is a Dictionary&lt;string, object&gt; keyed by column name, NULL as null.</summary>
        public static async Task<List<T>> Select<T>(this NpgsqlConnection connection, string sql)
        {
            if (connection.State != ConnectionState.Open)
                await connection.OpenAsync();
            try
            {
                var rows = new List<T>();
                using (var command = new NpgsqlCommand(sql, connection))
                using (var reader = await command.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        var row = new Dictionary<string, object>();
                        for (var i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        // T must be object or a type that Dictionary<string, object> converts to;
                        // any other T throws InvalidCastException on the first row.
                        rows.Add((T)(object)row);
                    }
                }
                return rows;
            }
            finally
            {
                // This also closes a connection the caller passed in already open.
                connection.Close();
            }
        }
    }
}
