/*
 * Reads inst rows and writes the large object of the row matching a version and a database name to
 * a local file.
 */
namespace Postgresql.FileBrowser.Common
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class InstRepository : IRepository<Inst>
    {
        private readonly DBContext _context;

        public InstRepository(DBContext context)
        {
            this._context = context;
        }

        public Inst Get(int id)
        {
            return this._context.Select<Inst>(id);
        }

        public List<Inst> GetAll()
        {
            return this._context.SelectAll<Inst>();
        }

        public bool TryFindAndDownload(string dbVersion, string databaseName, string instPath)
        {
            // Keeps the third underscore-separated part, e.g. "a_b_c_d" becomes "c". A name with
            // fewer than two underscores throws IndexOutOfRangeException.
            databaseName = databaseName.Split('_')[2];

            // Loads every row and filters in memory; false is returned when no row matches.
            var current = GetAll().FirstOrDefault(i => i.DBName == databaseName && i.VersionName == dbVersion);
            if (current != null)
            {
                var file = this._context.DownloadLargeObject(current.Loid);
                if (file!=null)
                {
                    // Records instPath in temp.txt in the current working directory before writing
                    // the file itself.
                    File.WriteAllText("temp.txt", instPath);
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(instPath)));
                    File.WriteAllBytes(instPath, file);
                    return true;
                }
            }
            return false;
        }
    }
}
