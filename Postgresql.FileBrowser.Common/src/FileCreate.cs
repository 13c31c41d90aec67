namespace Postgresql.FileBrowser.Common
{
    [StoredProcedure("file_create")]
    public class FileCreate : IStoredProcedure
    {
        public FileCreate(string localPath, bool isDir)
        {
            this.Params = new string[]{ localPath, isDir.ToString(), "true", "true" };
        }

        public string[] Params { get; private set; }
    }
}
