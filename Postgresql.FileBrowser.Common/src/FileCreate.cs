/*
 * Describes a call to the file_create database function. The constructor fixes four text
 * arguments: the path, the directory flag as "True" or "False", and two literal "true" values.
 */
namespace Postgresql.FileBrowser.Common
{
    [StoredProcedure("file_create")]
    public class FileCreate : IStoredProcedure
    {
        public FileCreate(string dbPath, bool isDir)
        {
            this.Params = new string[]{ dbPath, isDir.ToString(), "true", "true" };
        }

        public string[] Params { get; private set; }
    }
}
