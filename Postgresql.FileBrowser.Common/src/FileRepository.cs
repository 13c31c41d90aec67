/*
 * Provides file listing, recursive download, recursive upload and deletion over the files table.
 * Reads go through DBContext's mapper, and writes go through the file_create and file_delete
 * functions or large-object transfers. A download loads every row and maps the rows to
 * DownloadedFile with AutoMapper. It then adds a synthetic root and walks the tree by matching
 * each row's DirId to its parent's Id, writing file contents under a local directory.
 */
namespace Postgresql.FileBrowser.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using global::AutoMapper;

    public class FileRepository : IRepository<Files>, IRemoteFileOperation
    {
        private readonly DBContext _context;

        public FileRepository(DBContext context)
        {
            this._context = context;
            // Resets the static AutoMapper configuration on every construction; DownloadFiles
            // depends on the Files-to-DownloadedFile map defined here.
            Mapper.Initialize(cfg => cfg.CreateMap<Files, DownloadedFile>());
        }

        public Files Get(int id)
        {
            return this._context.Select<Files>(id);
        }

        public List<Files> GetAll()
        {
            return this._context.SelectAll<Files>();
        }

        public void Delete(string remotePath)
        {
            // The root path removes each top-level entry (DirId 0) by its own path, with one
            // stored-procedure call and one transaction per entry.
            if (remotePath == "/" || remotePath == "")
            {
                foreach (var item in this.GetAll().Where(f => f.DirId == 0))
                {
                    this.Delete(item.Path);
                }
            }
            else
            {
                this._context.Call(new FileDelete(remotePath));
            }
        }

        public List<DownloadedFile> DownloadFiles(string remotePath, string localDir)
        {
            var result = Mapper.Map<List<DownloadedFile>>(this._context.SelectAll<Files>());

            // adds the top folder
            result.Add(new DownloadedFile { Name = "", IsDir = true, Id=0, DirId=-1, Path="/" });

            // Matching is exact string equality with the database-computed path. The synthetic
            // root, with Path "/" and Id 0, lets "/" reach the top-level rows, and a path with no
            // match raises FileNotFoundException.
            var current = result.Find(f => f.Path == remotePath);
            if (current != null)
            {
                this.DownloadFilesRecursive(localDir, ref result, current);
                return result;
            }
            else
            {
                throw new FileNotFoundException(string.Format("Plik {0} nie został znaleziony w bazie.", remotePath));
            }
        }

        private void DownloadFilesRecursive(string localPath, ref List<DownloadedFile> files, Files current)
        {
            if (!current.IsDir)
            {
                var file = (DownloadedFile)current;
                file.IsDownloaded = true;
                var localFullPath = file.ConvertToLocalPath(localPath);
                // Rejects stored paths that resolve outside localPath, e.g. a path of "../x" under
                // base "out". The check is a case-insensitive prefix test on full paths.
                EnsureInsideDirectory(localPath, localFullPath);
                Directory.CreateDirectory(Path.GetDirectoryName(localFullPath));

                var content = this._context.DownloadLargeObject(current.Loid);
                File.WriteAllBytes(localFullPath, content);
            }
            else
            {
                foreach (var item in files.Where(f => f.DirId == current.Id))
                {
                    this.DownloadFilesRecursive(localPath, ref files, item);
                }
            }
        }

        private static void EnsureInsideDirectory(string baseDir, string fullPath)
        {
            var baseFull = Path.GetFullPath(baseDir + "/");
            var target = Path.GetFullPath(fullPath);
            if (!target.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException(string.Format("Ścieżka {0} wykracza poza katalog {1}.", fullPath, baseDir));
            }
        }

        public void UploadFiles(string localPath, string remoteDir)
        {
            if (File.GetAttributes(localPath).HasFlag(FileAttributes.Directory))
            {
                var dirName = new DirectoryInfo(localPath).Name;
                // Example: localPath C:/data/docs with remoteDir "/" gives "/docs", so a file
                // a.txt inside is stored as "/docs/a.txt". Subdirectories are handled before
                // files.
                remoteDir = remoteDir.TrimEnd('/') + "/" + dirName;

                foreach (var dir in Directory.GetDirectories(localPath))
                {
                    this.UploadFiles(dir, remoteDir);
                }

                foreach (var file in Directory.GetFiles(localPath))
                {
                    this.UploadFiles(file, remoteDir);
                }
            }
            else
            {
                // A file uploaded straight into "/" is stored under its bare name, without a
                // leading slash.
                if (remoteDir != "/")
                {
                    remoteDir = remoteDir + "/" + Path.GetFileName(localPath);
                }
                else
                {
                    remoteDir = Path.GetFileName(localPath);
                }

                this._context.UploadLargeObject(remoteDir, localPath);
            }
        }
    }
}
