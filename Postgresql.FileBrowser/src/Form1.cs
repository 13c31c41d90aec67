/*
 * Shows the files held by Program.Repository as a directory tree beside a detail list, and lets
 * the user download, open, upload and delete them. OnLoad creates the two view managers and a root
 * entry, then ReloadFiles fetches the whole flat file list once and builds the tree from its
 * directory entries. Selecting a tree node fills the list by filtering that cached list on DirId,
 * without calling the repository. Uploads and most deletions go to the repository, and RefreshAll
 * then rebuilds both views. _selectedDir is the state the handlers share: it filters the list and
 * is the upload target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NLog;
using Postgresql.FileBrowser.Common;
using Postgresql.FileBrowser.Properties;

namespace Postgresql.FileBrowser
{
    public partial class Form1 : Form
    {
        private TreeViewManager _treeViewManager;
        private ListViewManager _listViewManager;
        /// <summary>
        /// Flat cache of every entry from Repository.GetAll; it stays null until the first
        /// ReloadFiles succeeds, which twDir_AfterSelect checks for.
        /// </summary>
        private List<Files> _files;
        /// <summary>
        /// Starts as _rootFile and changes on tree selection or right-click; its Id filters the
        /// list and its Path receives uploads.
        /// </summary>
        private Files _selectedDir;
        /// <summary>
        /// True while a drag started in this list is in progress, so dropping it back here does not
        /// upload it again.
        /// </summary>
        private bool _internalDrop;
        /// <summary>
        /// Root entry with Id 0 and Path "/"; the list shows entries whose DirId is 0 while it is
        /// selected, and twDir_KeyDown refuses to delete it because its Id is not above 0.
        /// </summary>
        private Files _rootFile;

        public Form1()
        {
            InitializeComponent();
            // Fills the "@version" and "@DatabaseName" placeholders in the designer title with the
            // assembly version and the configured database name.
            Text = Text.Replace("@version", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            Text = Text.Replace("@DatabaseName", Program.Configuration.DatabaseName);
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                _treeViewManager = new TreeViewManager(twDir);  
                _listViewManager = new ListViewManager(lstDBFiles, imageList1);
                _rootFile = new Files()
                {
                    Name = "",
                    Path = "/",
                    Id = 0,
                    IsDir = true
                };
                _selectedDir = _rootFile;
                // Tagging the designer's root node lets AfterSelect and SelectNodeByTag treat the
                // root like any other directory.
                twDir.Nodes[0].Tag = _rootFile;
                ReloadFiles();
            }
            catch (Exception ex)
            {
                // Any failure while loading is logged and shown, and then the application exits.
                LogManager.GetCurrentClassLogger().Error(ex);
                MessageBox.Show(string.Format("Wystąpił błąd podczas próby pobrania informacji o plikach współdzielonych. [{0}]. ", ex.Message), "Wystąpił błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }

        }

        private void odświeżToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshAll(selectDir: true);
        }

        private void lstDBFiles_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu opens only when the right-click lands on the focused item, so a click
                // on empty space shows nothing.
                if (lstDBFiles.FocusedItem.Bounds.Contains(e.Location) == true)
                {
                    contextMenuStrip1.Show(Cursor.Position);
                }
            }
        }

        private void pobierzToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var destDir = Program.Configuration.DownloadedFileDir;

            // Each selected entry is downloaded separately, and the completion message appears
            // once, after all of them.
            foreach (ListViewItem item in lstDBFiles.SelectedItems)
            {
                Program.Repository.DownloadFiles(((Files)item.Tag).Path, destDir);
            }
            MessageBox.Show("Zakończono pobieranie plików.", "Pobieranie zakończone", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void usuńToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstDBFiles.SelectedItems)
            {
                // These deletions ask for no confirmation; the full refresh afterwards rebuilds
                // both views.
                Program.Repository.Delete(((Files)item.Tag).Path);
            }
            RefreshAll(selectDir: true);
        }

        private void twDir_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The right-clicked node becomes the current directory and the selected node, so
                // the menu's download and delete items act on it.
                _selectedDir = (Files)e.Node.Tag;
                twDir.SelectedNode = e.Node;
                contextMenuStrip2.Show(Cursor.Position);
            }
        }

        private void uruchomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstDBFiles.SelectedItems)
            {
                DownloadFileAndRun((Files)item.Tag);
            }
        }

        private void twDir_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The list is cleared first, so a node without a tag, or a tree clicked before
            // loading, leaves it empty.
            lstDBFiles.Items.Clear();

            var selectedNode = (Files) e.Node.Tag;
            if (_files == null || selectedNode == null)
            {
                return;
            }
            _selectedDir = selectedNode;

            _listViewManager.Refresh(_files.Where(f => f.DirId == _selectedDir.Id));
        }

        private void lstDBFiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                var selectedItems = lstDBFiles.SelectedItems;
                var result = MessageBox.Show("Czy chcesz usunąć zaznaczone pliki?", "Potwierdzenie", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    var toRefreshAll = false;
                    // Every selected entry is deleted in the repository and removed from the cache
                    // by Id.
                    foreach (ListViewItem selectedItem in selectedItems)
                    {
                        var file = (Files) selectedItem.Tag;
                        Program.Repository.Delete(file.Path);
                        _files.RemoveAll(f => f.Id == file.Id);

                        if (file.IsDir)
                        {
                            toRefreshAll = true;
                        }
                    }
                    // Deleting only plain files leaves the tree as it was, so the list is just
                    // filtered again from the cache; deleting a directory forces a full reload.
                    if (!toRefreshAll)
                    {
                        _listViewManager.Refresh(_files.Where(f => f.DirId == _selectedDir.Id));    
                    }
                    else
                    {
                        RefreshAll(selectDir: true);
                    }
                }
            }

            if (e.KeyCode == Keys.Enter)
            {
                foreach (ListViewItem item in lstDBFiles.SelectedItems)
                {
                    DownloadFileAndRun((Files)item.Tag);
                }
            }
            // Comparing KeyData matches Ctrl+A only, with no other modifier held.
            if (e.KeyData == (Keys.A | Keys.Control))
            {
                foreach (ListViewItem item in lstDBFiles.Items)
                {
                    item.Selected = true;
                }
            }
        }

        private void lstDBFiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var lv = sender as ListView;
            if (lv != null)
            {
                // Only the first selected item is used; for a directory this selects its tree node
                // instead of downloading it.
                DownloadFileAndRun((Files)lv.SelectedItems[0].Tag);
            }
        }

        private void lstDBFiles_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops from outside are accepted as a copy; any other data leaves the
            // effect at None.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void lstDBFiles_DragDrop(object sender, DragEventArgs e)
        {
            // Each path dropped from outside is uploaded into the current directory, and then
            // everything is reloaded.
            if (_internalDrop == false)
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop);

                foreach (var file in files)
                {
                    Program.Repository.UploadFiles(file, _selectedDir.Path);
                }

                RefreshAll(selectDir: true);
            }
            _internalDrop = false;
        }

        private void twDir_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                var selectedDir = (Files) twDir.SelectedNode.Tag;
                // Id 0 is the root entry, which cannot be deleted this way.
                if (selectedDir.Id > 0)
                {
                    var result = MessageBox.Show("Czy chcesz usunąć zaznaczony katalog?", "Potwierdzenie", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        Program.Repository.Delete(selectedDir.Path);
                        // No reselection is asked for here, because the selected directory has
                        // just been deleted.
                        RefreshAll();       
                    }
                }
            }
        }

        private void lstDBFiles_ItemDrag(object sender, ItemDragEventArgs e)
        {
            var listOfFiles = new List<string>();
            foreach (var selectedItem in lstDBFiles.SelectedItems)
            {
                var file = (Files)((ListViewItem)selectedItem).Tag;
                // Each file is downloaded before the drag starts, so the drop target can read the
                // local copy whose path is built the same way as in DownloadFileAndRun.
                Program.Repository.DownloadFiles(file.Path, Program.Configuration.DownloadedFileDir);
                listOfFiles.Add(string.Format("{0}\\{1}", Program.Configuration.DownloadedFileDir, file.Path));
            }

            // Set before DoDragDrop so that a drag dropped back onto this list is not uploaded
            // again; lstDBFiles_DragDrop skips the upload while it is true. DoDragDrop returns
            // when the drag ends, wherever it was dropped, so the flag is cleared then.
            _internalDrop = true;
            DoDragDrop(new DataObject(DataFormats.FileDrop, listOfFiles.ToArray()), DragDropEffects.Copy);
            _internalDrop = false;
        }

        private void ReloadFiles()
        {
            // The whole list is fetched again, and the tree is built from its directory entries
            // only.
            _files = Program.Repository.GetAll();

            var dirs = _files.Where(f => f.IsDir).ToList();
            _treeViewManager.CreateDirStructure(dirs);
        }

        private void RefreshAll(bool selectDir = false)
        {
            lstDBFiles.Items.Clear();
            // Only the root's children are cleared; the root node keeps _rootFile as its Tag.
            twDir.Nodes[0].Nodes.Clear();
            ReloadFiles();
            if (selectDir)
            {
                // After the rebuild, the previously current directory is looked up again by its
                // tag.
                _treeViewManager.SelectNodeByTag(_selectedDir);    
            }

            // When the root is current, it is selected explicitly and the whole tree is expanded.
            if (_selectedDir == _rootFile)
            {
                twDir.SelectedNode = twDir.Nodes[0];
                twDir.ExpandAll();
            }
        }

        private void DownloadFileAndRun(Files file)
        {
            // Directories are opened by selecting their tree node, not by downloading.
            if (file.IsDir)
            {
                _treeViewManager.SelectNodeByTag(file);
            }
            else
            {
                var destDir = Program.Configuration.DownloadedFileDir;
                Program.Repository.DownloadFiles(file.Path, destDir);
                // Starts the downloaded copy with the shell's default program for its type.
                Process.Start(destDir + string.Format(@"\{0}", file.Path));
            }
        }

        private void pobierzWszystkieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Downloading from "/" fetches everything, and only entries marked IsDownloaded are
            // counted in the message.
            var list = Program.Repository.DownloadFiles("/", Program.Configuration.DownloadedFileDir);
            MessageBox.Show(string.Format("Pobrano {0} plików do katalogu {1}", list.Count(f => f.IsDownloaded), Program.Configuration.DownloadedFileDir), "Pobieranie zakończone", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // Deletes the directory that the tree manager reports as selected, then rebuilds the
            // views.
            Program.Repository.Delete(_treeViewManager.GetCurrectSelectedDir().Path);
            RefreshAll(selectDir: true);
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Downloads the directory that the tree manager reports as selected into the
            // configured download folder.
            Program.Repository.DownloadFiles(_treeViewManager.GetCurrectSelectedDir().Path, Program.Configuration.DownloadedFileDir);
            MessageBox.Show("Zakończono pobieranie plików.", "Pobieranie zakończone", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void operacjeToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void wyślijFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Every file picked in the dialog is uploaded into the current directory, and the
            // views are rebuilt once at the end.
            using (var dialog = new OpenFileDialog { Multiselect = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var file in dialog.FileNames)
                    {
                        Program.Repository.UploadFiles(file, _selectedDir.Path);
                    }

                    RefreshAll(selectDir: true);
                }
            }
        }

        private void plikiToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
    }
}
