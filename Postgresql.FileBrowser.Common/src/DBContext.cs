/*
 * Binds the generic SQL mapper to a PostgreSQL connection built from a connection string and adds
 * transfers of large-object contents. Both methods run their work through Execute, so the
 * connection is opened, a transaction wraps the work and the connection is closed afterwards. The
 * inner calls in UploadLargeObject pass false, so they join that outer transaction instead of
 * opening or closing their own.
 */
namespace Postgresql.FileBrowser.Common
{
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;

    using Npgsql;
    using NpgsqlTypes;

    public class DBContext : SqlMapping
    {
        public DBContext(string connectionString)
            : base(new NpgsqlConnection(connectionString))
        {
        }

        public byte[] DownloadLargeObject(uint oid)
        {
            return this.Execute(() =>
            {
                var manager = new NpgsqlLargeObjectManager(this._connection);
                using (var source = manager.OpenRead(oid))
                using (var dest = new MemoryStream())
                {
                    source.CopyTo(dest);
                    return dest.ToArray();
                }
            });
        }

        public Files UploadLargeObject(string dbPath, string localPath)
        {
            return this.Execute(() =>
            {
                var isDir = File.GetAttributes(localPath).HasFlag(FileAttributes.Directory);
                var procedure = new FileCreate(dbPath, isDir);
                // The function's scalar result is taken as the new row's _id. Reading that row
                // back yields the large-object oid that the local file content is written into.
                var fileId = (int)this.Call(procedure, false);
                var newFile = this.Select<Files>(fileId, false);

                if (!isDir)
                {
                    var manager = new NpgsqlLargeObjectManager(this._connection);
                    using (var destination = manager.OpenReadWrite(newFile.Loid))
                    using (var source = new FileStream(localPath, FileMode.Open, FileAccess.Read))
                    {
                        source.CopyTo(destination);
                    }
                }

                return newFile;
            });
        }
    }
}
