/*
 * Describes a call to the file_delete database function, with the remote path as its only
 * argument.
 */
namespace Postgresql.FileBrowser.Common
{
    [StoredProcedure("file_delete")]
    public class FileDelete : IStoredProcedure
    {
        public FileDelete(string dbPath)
        {
            this.Params = new string[]{ dbPath };
        }

        public string[] Params { get; private set; }
    }
}
