/*
 * Declares the transfer operations between local paths and the remote tree: download, upload and
 * delete by remote path.
 */
namespace Postgresql.FileBrowser.Common
{
    using System.Collections.Generic;

    interface IRemoteFileOperation
    {
        List<DownloadedFile> DownloadFiles(string remotePath, string localDir);

        void UploadFiles(string localPath, string remoteDir);

        void Delete(string remotePath);
    }
}
