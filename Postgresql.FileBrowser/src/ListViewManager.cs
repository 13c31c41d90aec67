/*
 * Fills a WinForms list view with one row per Files record: name without extension, extension, add
 * timestamp, a rounded size and the MD5 text. Each refresh empties the list first, so rows are
 * never appended to a previous listing. The row icon comes from the image list, chosen by
 * uppercased extension, with "unknown" as the fallback and a fixed folder icon for directories.
 */
using Postgresql.FileBrowser.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Postgresql.FileBrowser
{
    class ListViewManager
    {
        private ListView _listView;
        private ImageList _imageList;

        public ListViewManager(ListView listView, ImageList imageList)
        {
            _listView = listView;
            _imageList = imageList;
        }

        public void Clear()
        {
            _listView.Items.Clear();
        }

        public void Refresh(IEnumerable<Files> files)
        {
            Clear();
            foreach (var f in files)
            {
                var name = Path.GetFileNameWithoutExtension(f.Name);
                var extension = Path.GetExtension(f.Name);
                // Only files get their extension trimmed and uppercased. For example, "report.pdf"
                // becomes name "report" and extension "PDF", while a directory "v1.2" keeps ".2".
                if (extension != "" && !f.IsDir)
                {
                    extension = extension.Remove(0, 1).ToUpper();
                }
                // AddStamp must have a value here because .Value is read for every record.
                ListViewItem item = new ListViewItem(new string[]
                {
                            name,
                            extension,
                            f.AddStamp.Value.ToString(),
                            StorageSizeWithLargestUnit(f.Size),
                            f.Md5
                })
                {
                    // The source record stays on the row, so a selected item can be mapped back to
                    // its Files entry.
                    Tag = f
                };
                // Image keys are matched against the uppercased extension, so a key "PDF" serves
                // "report.pdf". A file with no matching key, including one with no extension, gets
                // "unknown".
                if (_imageList.Images.ContainsKey(extension))
                {
                    item.ImageKey = extension;
                }
                else
                {
                    item.ImageKey = "unknown";
                }

                // This runs after the extension lookup, so a directory always ends up with the
                // folder icon.
                if (f.IsDir)
                {
                    item.ImageKey = "Folder-icon.png";
                }


                _listView.Items.Add(item);
            }
        }

        /// <summary>
        /// Uses decimal units of 1000 with integer division, so values are truncated. For example,
        /// 999 gives "999 B", 1 500 000 gives "1 MB" and 2 999 999 999 gives "2 GB"; zero and
        /// negative sizes fall through to bytes.
        /// </summary>
        private string StorageSizeWithLargestUnit(long size)
        {
            if (size >= 1000 && size < 1000000)
                return string.Format("{0} KB", (size / 1000));

            if (size >= 1000000 && size < 1000000000)
                return string.Format("{0} MB", (size / 1000000));

            if (size >= 1000000000)
                return string.Format("{0} GB", (size / 1000000000));

            return string.Format("{0} B", size);
        }

    }
}
