/*
 * A file row with a download flag, plus a helper that joins a base directory to its stored path.
 */
namespace Postgresql.FileBrowser.Common
{
    public class DownloadedFile : Files
    {
        public bool IsDownloaded { get; set; }

        public string ConvertToLocalPath(string baseDir)
        {
            return string.Format("{0}/{1}", baseDir, this.Path);
        }

    }
}
