/*
 * Maps classes annotated with Table, Column and Key attributes to SQL text and runs it on one
 * shared Npgsql connection. SelectAll, Select, Delete and Call wrap their work in Execute, which
 * opens the connection if it is closed, optionally runs the work in a transaction, and closes the
 * connection afterwards when asked. Queries are built by string formatting: the select list comes
 * from the type's properties, and each row is read back by property-name alias. Stored procedures
 * are invoked as select statements with quoted text arguments.
 */
namespace Postgresql.FileBrowser.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using System.Reflection;

    using Npgsql;

    public class SqlMapping : ISqlMapping
    {
        protected NpgsqlConnection _connection;

        public SqlMapping(NpgsqlConnection connection)
        {
            this._connection = connection;
        }

        /// <summary>
        /// Work passed with inTransaction false runs on the already open connection, and with
        /// closeConnectionAfter false it leaves the connection open, so callers can nest such calls
        /// inside an outer Execute as DBContext does. If the work throws, Commit is skipped and
        /// disposing the transaction rolls it back, while the finally block still closes the
        /// connection.
        /// </summary>
        protected T Execute<T>(Func<T> function, object[] args = null, bool inTransaction = true, bool closeConnectionAfter = true)
        {
            this.Connect();
            T value;
            try
            {
                if (inTransaction)
                {
                    using (var transaction = this._connection.BeginTransaction())
                    {
                        value = (T)function.DynamicInvoke(args);
                        transaction.Commit();
                    }
                }
                else
                {
                    value = (T)function.DynamicInvoke(args);
                }
            }
            finally
            {
                if (closeConnectionAfter && this._connection != null)
                {
                    if (this._connection.State == System.Data.ConnectionState.Open)
                        this._connection.Close();
                }
            }

            return value;
        }

        public List<T> SelectAll<T>(bool inTransaction = true)
        {
            return this.Execute(() =>
            {
                var properties = typeof(T).GetProperties();
                var result = new List<T>();

                // @args is replaced by the mapped select list, e.g. for Files "Select _id as Id,
                // _guid as Guid, ..., fname as Name From files".
                using (var reader = this.CreateCommand(properties, string.Format("Select @args From {0}", this.GetTableName<T>())).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add((T)ReadRowAndMap(reader, typeof(T)));
                    }
                }

                return result;
            }, null, inTransaction, inTransaction);
        }

        public T Select<T>(int id, bool inTransaction = true)
        {
            return this.Execute(() =>
            {
                object value = null;
                var properties = typeof(T).GetProperties();

                using (var reader = this.CreateCommand(properties, string.Format("Select @args From {0} Where {1}={2}", this.GetTableName<T>(), this.GetKeyName<T>(), id)).ExecuteReader())
                {
                    // If several rows match, the last one wins. With no match, null is returned,
                    // which the cast allows only for reference types.
                    while (reader.Read())
                    {
                        value = ReadRowAndMap(reader, typeof(T));
                    }
                }

                return (T)value;
            }, null, inTransaction, inTransaction);
        }

        public void Delete<T>(int id, bool inTransaction = true)
        {
            this.Execute<object>(() =>
            {
                var properties = typeof(T).GetProperties();
                this.CreateCommand(properties, string.Format("Delete From {0} Where {1}={2}", this.GetTableName<T>(), this.GetKeyName<T>(), id), false).ExecuteNonQuery();
                return null;
            }, null, inTransaction, inTransaction);
        }

        public T Insert<T>(T value, bool inTransaction = true)
        {
            throw new NotImplementedException("public T Insert<T>(T value) is not implemented");
        }

        public object Call(IStoredProcedure procedure, bool inTransaction = true)
        {
            return this.Execute(() =>
            {
                // Each parameter becomes a single-quoted literal with embedded quotes doubled, and
                // null becomes SQL null. For example, FileCreate("/a.txt", false) produces "select
                // file_create('/a.txt', 'False', 'true', 'true')", whose scalar result is
                // returned.
                var args = procedure.Params.Select(p => p == null ? "null" : "'" + p.Replace("'", "''") + "'").ToArray().ToFormatString(", ");
                var procedureName = this.GetProcedureName(procedure.GetType());
                return new NpgsqlCommand(string.Format("select {0}({1})", procedureName, args), this._connection).ExecuteScalar();
            }, null, inTransaction, inTransaction);
        }

        private void Connect()
        {
            if (this._connection.State == System.Data.ConnectionState.Closed)
            {
                this._connection.Open();
            }
        }

        private string GetTableName<T>()
        {
            var attr = typeof(T).GetCustomAttribute<TableAttribute>(true);
            return attr != null ? attr.Name : null;
        }

        private string GetProcedureName(Type type)
        {
            // Returns null when the type has no StoredProcedure attribute.
            var attr = type.GetCustomAttribute<StoredProcedureAttribute>(true);

            return attr != null ? attr.Name : null;
        }

        private string GetProcedureName<T>()
        {
            return this.GetProcedureName(typeof(T));
        }

        /// <summary>
        /// Returns the Name of the first Column attribute, or null. Properties without one are
        /// neither aliased in queries nor filled from rows.
        /// </summary>
        private string GetColumnName(PropertyInfo prop)
        {
            foreach (var attr in prop.GetCustomAttributes(true))
            {
                var col = attr as ColumnAttribute;

                if (col != null)
                {
                    return col.Name;
                }
            }

            return null;
        }

        private NpgsqlCommand CreateCommand(PropertyInfo[] prop, string cmd, bool mappingName = true)
        {
            var args = "";
            foreach (var item in prop)
            {
                // Aliasing the column to the property name lets ReadRowAndMap find each value by
                // property name, including function expressions.
                if (mappingName && GetColumnName(item) != null)
                    args += string.Format("{0} as {1}, ", GetColumnName(item), item.Name);
                else
                    args += string.Format("{0}, ", item.Name);
            }

            // Drops the final ", ". A type with no public properties leaves args empty and makes
            // Remove throw.
            args = args.Remove(args.Length - 2);
            cmd = cmd.Replace("@args", args);

            return new NpgsqlCommand(cmd, this._connection);
        }

        private object ReadRowAndMap(NpgsqlDataReader reader, Type mappingType)
        {
            var properties = mappingType.GetProperties();
            // Requires a public parameterless constructor on the mapped type.
            var instance = Activator.CreateInstance(mappingType);

            foreach (var item in properties)
            {
                var columnName = this.GetColumnName(item);
                if (columnName != null)
                {
                    item.SetValue(instance, reader.Get(item.Name));
                }
            }

            return instance;
        }

        /// <summary>
        /// Returns the column name of the first property marked Key, e.g. "_id" for Files, for use
        /// in the Where clauses of Select and Delete.
        /// </summary>
        private string GetKeyName<T>()
        {

            var props = typeof(T).GetProperties();
            foreach (var item in props)
            {
                foreach (var attr in item.GetCustomAttributes(true))
                {
                    if (attr is KeyAttribute)
                        return this.GetColumnName(item);
                }
            }

            return null;

        }

    }
}
