namespace Postgresql.FileBrowser
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("PostgreSQL (Pliki współdzielone)");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.twDir = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.lstDBFiles = new System.Windows.Forms.ListView();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.FileType = new System.Windows.Forms.ColumnHeader();
            this.ModifiedDate = new System.Windows.Forms.ColumnHeader();
            this.Size = new System.Windows.Forms.ColumnHeader();
            this.MD5 = new System.Windows.Forms.ColumnHeader();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.operacjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pobierzWszystkieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wyślijFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.odświeżToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uruchomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pobierzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usuńToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // twDir
            // 
            this.twDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.twDir.BackColor = System.Drawing.SystemColors.HighlightText;
            this.twDir.HideSelection = false;
            this.twDir.ImageIndex = 0;
            this.twDir.ImageList = this.imageList1;
            this.twDir.LineColor = System.Drawing.Color.White;
            this.twDir.Location = new System.Drawing.Point(4, 27);
            this.twDir.Name = "twDir";
            treeNode1.BackColor = System.Drawing.Color.White;
            treeNode1.Checked = true;
            treeNode1.ForeColor = System.Drawing.Color.Black;
            treeNode1.Name = "Węzeł0";
            treeNode1.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            treeNode1.Text = "PostgreSQL (Pliki współdzielone)";
            this.twDir.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.twDir.SelectedImageIndex = 0;
            this.twDir.Size = new System.Drawing.Size(230, 544);
            this.twDir.TabIndex = 0;
            this.twDir.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.twDir_AfterSelect);
            this.twDir.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.twDir_NodeMouseClick);
            this.twDir.KeyDown += new System.Windows.Forms.KeyEventHandler(this.twDir_KeyDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "pgAdmin4_IDI_ICON1.ico");
            this.imageList1.Images.SetKeyName(1, "Folder-icon.png");
            this.imageList1.Images.SetKeyName(2, "PDF");
            this.imageList1.Images.SetKeyName(3, "XML");
            this.imageList1.Images.SetKeyName(4, "XSD");
            this.imageList1.Images.SetKeyName(5, "unknown");
            this.imageList1.Images.SetKeyName(6, "BMP");
            this.imageList1.Images.SetKeyName(7, "ICO");
            this.imageList1.Images.SetKeyName(8, "PNG");
            this.imageList1.Images.SetKeyName(9, "JPG");
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(114, 48);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem2.Image")));
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(113, 22);
            this.toolStripMenuItem2.Text = "Pobierz";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem3.Image")));
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(113, 22);
            this.toolStripMenuItem3.Text = "Usuń";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // lstDBFiles
            // 
            this.lstDBFiles.AllowDrop = true;
            this.lstDBFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstDBFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileName,
            this.FileType,
            this.ModifiedDate,
            this.Size,
            this.MD5});
            this.lstDBFiles.FullRowSelect = true;
            this.lstDBFiles.LargeImageList = this.imageList1;
            this.lstDBFiles.Location = new System.Drawing.Point(240, 27);
            this.lstDBFiles.Name = "lstDBFiles";
            this.lstDBFiles.Size = new System.Drawing.Size(661, 544);
            this.lstDBFiles.SmallImageList = this.imageList1;
            this.lstDBFiles.TabIndex = 10;
            this.lstDBFiles.UseCompatibleStateImageBehavior = false;
            this.lstDBFiles.View = System.Windows.Forms.View.Details;
            this.lstDBFiles.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstDBFiles_ItemDrag);
            this.lstDBFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstDBFiles_DragDrop);
            this.lstDBFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstDBFiles_DragEnter);
            this.lstDBFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstDBFiles_KeyDown);
            this.lstDBFiles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstDBFiles_MouseClick);
            this.lstDBFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstDBFiles_MouseDoubleClick);
            // 
            // FileName
            // 
            this.FileName.Text = "Nazwa";
            this.FileName.Width = 169;
            // 
            // FileType
            // 
            this.FileType.Text = "Typ";
            this.FileType.Width = 40;
            // 
            // ModifiedDate
            // 
            this.ModifiedDate.Text = "Data modyfikacji";
            this.ModifiedDate.Width = 120;
            // 
            // Size
            // 
            this.Size.Text = "Rozmiar";
            this.Size.Width = 80;
            // 
            // MD5
            // 
            this.MD5.Text = "Suma kontrolna (MD5)";
            this.MD5.Width = 220;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.operacjeToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(904, 24);
            this.menuStrip1.TabIndex = 11;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // operacjeToolStripMenuItem
            // 
            this.operacjeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pobierzWszystkieToolStripMenuItem,
            this.wyślijFolderToolStripMenuItem,
            this.odświeżToolStripMenuItem});
            this.operacjeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("operacjeToolStripMenuItem.Image")));
            this.operacjeToolStripMenuItem.Name = "operacjeToolStripMenuItem";
            this.operacjeToolStripMenuItem.Size = new System.Drawing.Size(82, 20);
            this.operacjeToolStripMenuItem.Text = "Operacje";
            this.operacjeToolStripMenuItem.Click += new System.EventHandler(this.operacjeToolStripMenuItem_Click);
            // 
            // pobierzWszystkieToolStripMenuItem
            // 
            this.pobierzWszystkieToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pobierzWszystkieToolStripMenuItem.Image")));
            this.pobierzWszystkieToolStripMenuItem.Name = "pobierzWszystkieToolStripMenuItem";
            this.pobierzWszystkieToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.pobierzWszystkieToolStripMenuItem.Text = "Pobierz wszystkie pliki";
            this.pobierzWszystkieToolStripMenuItem.Click += new System.EventHandler(this.pobierzWszystkieToolStripMenuItem_Click);
            // 
            // wyślijFolderToolStripMenuItem
            // 
            this.wyślijFolderToolStripMenuItem.Image = global::Postgresql.FileBrowser.Properties.Resources.database;
            this.wyślijFolderToolStripMenuItem.Name = "wyślijFolderToolStripMenuItem";
            this.wyślijFolderToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.wyślijFolderToolStripMenuItem.Text = "Wyślij pliki";
            this.wyślijFolderToolStripMenuItem.Click += new System.EventHandler(this.wyślijFolderToolStripMenuItem_Click);
            // 
            // odświeżToolStripMenuItem
            // 
            this.odświeżToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("odświeżToolStripMenuItem.Image")));
            this.odświeżToolStripMenuItem.Name = "odświeżToolStripMenuItem";
            this.odświeżToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.odświeżToolStripMenuItem.Text = "Odśwież";
            this.odświeżToolStripMenuItem.Click += new System.EventHandler(this.odświeżToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uruchomToolStripMenuItem,
            this.pobierzToolStripMenuItem,
            this.usuńToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 70);
            // 
            // uruchomToolStripMenuItem
            // 
            this.uruchomToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("uruchomToolStripMenuItem.Image")));
            this.uruchomToolStripMenuItem.Name = "uruchomToolStripMenuItem";
            this.uruchomToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.uruchomToolStripMenuItem.Text = "Uruchom";
            this.uruchomToolStripMenuItem.Click += new System.EventHandler(this.uruchomToolStripMenuItem_Click);
            // 
            // pobierzToolStripMenuItem
            // 
            this.pobierzToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pobierzToolStripMenuItem.Image")));
            this.pobierzToolStripMenuItem.Name = "pobierzToolStripMenuItem";
            this.pobierzToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.pobierzToolStripMenuItem.Text = "Pobierz";
            this.pobierzToolStripMenuItem.Click += new System.EventHandler(this.pobierzToolStripMenuItem_Click);
            // 
            // usuńToolStripMenuItem
            // 
            this.usuńToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("usuńToolStripMenuItem.Image")));
            this.usuńToolStripMenuItem.Name = "usuńToolStripMenuItem";
            this.usuńToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.usuńToolStripMenuItem.Text = "Usuń";
            this.usuńToolStripMenuItem.Click += new System.EventHandler(this.usuńToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(904, 575);
            this.Controls.Add(this.lstDBFiles);
            this.Controls.Add(this.twDir);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Explorator plików PostgreSQL (@version) [@DatabaseName]";
            this.contextMenuStrip2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView twDir;
        private System.Windows.Forms.ListView lstDBFiles;
        private System.Windows.Forms.ColumnHeader FileName;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader FileType;
        private System.Windows.Forms.ColumnHeader ModifiedDate;
        private new System.Windows.Forms.ColumnHeader Size;
        private System.Windows.Forms.ColumnHeader MD5;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem operacjeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pobierzWszystkieToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem odświeżToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem uruchomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pobierzToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem usuńToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem wyślijFolderToolStripMenuItem;
    }
}
