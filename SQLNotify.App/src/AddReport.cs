/*
 * Edits one Report through a form of text fields, an SQL editor and an HTML template editor.
 * Assigning Report copies an existing report into the fields and switches the form to edit mode;
 * otherwise a new Report is edited. Testing the query fills the grid and caches the rows in
 * _source, and the template test renders those cached rows into an HTML file shown in the embedded
 * browser, so the query test must succeed first. Save and delete both set SuccessForm and close
 * the form; after a delete, Report reads as null. Export writes the current values to a JSON file.
 */
using ComponentFactory.Krypton.Toolkit;
using FastColoredTextBoxNS;
using Newtonsoft.Json;
using SQLNotify.App.DB;
using SQLNotify.App.Properties;
using SQLNotify.App.UI.Extensions;
using SQLNotify.UI.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SQLNotify.App
{
    public class AddReport : KryptonForm, IAddReport
    {
        /// <summary>
        /// Rows from the last successful query test, one ExpandoObject each. It is null until then,
        /// which is why the template button starts disabled. A later failing test keeps the earlier
        /// rows.
        /// </summary>
        private List<object> _source;

        /// <summary>
        /// The instance that save and export write into. A report passed through Report is changed
        /// in place, not copied.
        /// </summary>
        private Report _report;

        /// <summary>
        /// Set by both save and delete. The caller tells the two apart by whether Report is null.
        /// </summary>
        public bool SuccessForm { get; private set; }

        public Report Report
        {
            get => _report;
            // Assigning does more than store the value: InitReport fills every field and shows the
            // delete button. A null value throws when its properties are read.
            set => InitReport(value);
        }

        public AddReport()
        {
            this.InitializeComponent();
            // Stays disabled until a query test has produced rows for the template.
            btTestTemplate.Enabled = false;
            // Gives save and export an instance to fill when Report is never assigned.
            _report = new Report();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void InitReport(Report report)
        {
            _report = report;
            btDelete.Visible = true;
            tbName.Text = report.Name;
            tbSQL.Text = report.SQL;
            tbDuration.Text = report.Duration.ToString();
            tbTemplate.Text = report.Template;
            tbEmail.Text = report.Email;
            cbActive.Checked = report.Active;
            tbTitle.Text = report.Title;
            // Keeps the caption up to its first '|' and appends the edit suffix. For example,
            // "SQLNotify  - Powiadomienia E-Mail | Dodaj zdarzenie" becomes "SQLNotify  -
            // Powiadomienia E-Mail " followed by " | Modyfikacja zdarzenia". Repeated assignments
            // therefore never stack suffixes.
            Text = Text.Split('|')[0] + $" | Modyfikacja zdarzenia";
        }

        private async void BtTestSQL_Click(object sender, EventArgs e)
        {
            // Disabling the whole form stops a second action from starting while the query is
            // awaited; a failing query is shown and the form enabled again.
            this.Enabled = false;
            try
            {
                // Removes the previous result's columns before the query runs.
                dataGridView1.Columns.Clear();
                var source = await ReportWindowsService.ExecuteSQLAsync(tbSQL.Text);
                // Copies each row into an ExpandoObject keyed by column name for the template preview;
                // the grid gets each row's values in column order.
                var view = source.Select(x =>
                {
                    // Each row must be a Dictionary<string, object>. Any other row type throws
                    // InvalidCastException, which the catch below shows.
                    var row = ((Dictionary<string, object>)x);
                    dynamic expando = new ExpandoObject();
                    foreach (var key in row.Keys)
                    {
                        ((IDictionary<String, Object>)expando).Add(key, row[key]);
                    }

                    return expando;
                }).ToList();

                // Columns come from the first row's keys, and every row is assumed to share those
                // keys; a query without rows leaves the grid empty.
                if (source.Count > 0)
                    dataGridView1.Columns.AddRange(GetDataGridViewColumns(source.First()));

                _source = view;
                foreach (IDictionary<String, Object> row in _source)
                    dataGridView1.Rows.Add(row.Values.ToArray());

                btTestTemplate.Enabled = true;
            }
            catch (Exception exception)
            {
                exception.Show();
            }
            // Runs after success and after a shown failure alike, because the catch does not
            // rethrow.
            this.Enabled = true;
        }

        /// <summary>
        /// Builds one text column per key, in the row's key order, with the key as header and
        /// property name. Rows are later added by position from Values, so cells line up only
        /// because a dictionary enumerates Keys and Values in the same order.
        /// </summary>
        private DataGridViewColumn[] GetDataGridViewColumns(dynamic row)
        {
            var fields = (IDictionary<String, Object>)row;
            var columns = new List<DataGridViewColumn>();
            foreach (var key in fields.Keys)
            {
                columns.Add(new DataGridViewColumn
                {
                    CellTemplate = new DataGridViewTextBoxCell(),
                    HeaderText = key,
                    DataPropertyName = key
                });
            }

            return columns.ToArray();
        }
        private async void BtTestTemplate_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                // Uses the rows cached by the last query test, not the current SQL text. If the
                // SQL is edited afterwards, the preview still shows the old rows. The service
                // returns a path that the browser opens.
                var file = await ReportWindowsService.CreateHtmlTemplate(_source, tbTemplate.Text);
                wbTemplateViewer.Navigate(file);
            }
            catch (Exception exception)
            {
                exception.Show();
            }
            this.Enabled = true;
        }

        private void LinkPreview_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The file opened is "<random name>.html" in the temporary folder, with the default
            // .html handler.
            string filename = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".html");
            // Saves whatever the embedded browser currently holds, which is the last rendered
            // template once a template test has run.
            File.WriteAllText(filename, wbTemplateViewer.DocumentText);
            System.Diagnostics.Process.Start(filename);
        }

        private void BtSave_Click(object sender, EventArgs e)
        {
            try
            {
                // All six text fields must be non-empty; the active checkbox is not checked. The
                // duration field holds only digits, but int.Parse still throws for a value too
                // large for an int. Either error reaches the catch, and the form stays open.
                if (tbName.Text != "" &&
                    tbEmail.Text != "" &&
                    tbSQL.Text != "" &&
                    tbTemplate.Text != "" &&
                    tbDuration.Text != "" &&
                    tbTitle.Text != ""
                   )
                {
                    SuccessForm = true;
                    _report.Name = tbName.Text;
                    _report.Email = tbEmail.Text;
                    _report.SQL = tbSQL.Text;
                    _report.Template = tbTemplate.Text;
                    _report.Duration = int.Parse(tbDuration.Text);
                    _report.Active = cbActive.Checked;
                    _report.Title = tbTitle.Text;
                    Close();
                }
                else
                {
                    // Routes the missing-field message through the same exception.Show path as
                    // every other error.
                    throw new Exception("Należy uzupełnić wszystkie pola formularza");
                }
            }
            catch (Exception exception)
            {
                exception.Show();
            }
        }

        private void TbDuration_TextChanged(object sender, EventArgs e)
        {
            // Strips non-digits, then reparses to drop leading zeros, e.g. "0a12" → "012" → "12".
            // An empty result, or one too large for an int, is left as it is.
            tbDuration.Text = new Regex(@"[^\d]").Replace(tbDuration.Text, "");
            if (int.TryParse(tbDuration.Text, out int duration))
            {
                tbDuration.Text = duration.ToString();
            }
            // Writing Text moves the caret, so it is placed back at the end to let typing
            // continue.
            tbDuration.SelectionStart = tbDuration.Text.Length;
        }

        private void BtDelete_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Czy napewno chcesz usunąć zdarzenie?", "Usuń zdarzenie - potwierdzenie",
                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // A delete also counts as success. Clearing _report is what tells the caller to
                // remove the report.
                SuccessForm = true;
                _report = null;
                Close();
            }
        }

        private void BtExport_Click(object sender, EventArgs e)
        {
            // Export writes the current field values into _report before the dialog opens. A
            // cancelled export still leaves them copied; a duration that is not a number is shown
            // as an error and nothing is exported.
            try
            {
                _report.Name = tbName.Text;
                _report.Email = tbEmail.Text;
                _report.SQL = tbSQL.Text;
                _report.Template = tbTemplate.Text;
                _report.Duration = int.Parse(tbDuration.Text);
                _report.Active = cbActive.Checked;
                _report.Title = tbTitle.Text;

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "json files (*.json)|*.json";
                saveFileDialog.FilterIndex = 2;
                saveFileDialog.RestoreDirectory = true;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Serializes the Report with indentation, using the values copied into it just
                    // above.
                    string jsonString = JsonConvert.SerializeObject(_report, Formatting.Indented);
                    File.WriteAllText(saveFileDialog.FileName, jsonString);
                }
            }
            catch (Exception exception)
            {
                exception.Show();
            }
        }

        /// <summary>
        /// components holds only the non-control components; the controls themselves are disposed
        /// by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a two-column table with the definition on the left and the query
        /// result and template preview on the right. The export, delete and save buttons sit below
        /// the table. It wires the click, link and text-changed handlers, and starts the duration
        /// at "7" with the delete button hidden until InitReport runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddReport));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel2 = new Panel();
            this.groupBox3 = new GroupBox();
            this.panel6 = new Panel();
            this.panel5 = new Panel();
            this.label11 = new Label();
            this.label5 = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.tbDuration = new KryptonMaskedTextBox();
            this.cbActive = new KryptonCheckBox();
            this.tbTitle = new KryptonTextBox();
            this.tbEmail = new KryptonTextBox();
            this.label10 = new Label();
            this.label4 = new Label();
            this.label2 = new Label();
            this.tbName = new KryptonTextBox();
            this.tbTemplate = new HtmlFastColoredTextBox();
            this.tbSQL = new SQLFastColoredTextBox();
            this.btTestSQL = new KryptonButton();
            this.btTestTemplate = new KryptonButton();
            this.panel1 = new Panel();
            this.groupBox1 = new GroupBox();
            this.dataGridView1 = new KryptonDataGridView();
            this.linkPreview = new LinkLabel();
            this.label9 = new Label();
            this.wbTemplateViewer = new WebBrowser();
            this.label3 = new Label();
            this.label1 = new Label();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.btDelete = new KryptonButton();
            this.btSave = new KryptonButton();
            this.panel7 = new Panel();
            this.btExport = new KryptonButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            ((ISupportInitialize)(this.tbTemplate)).BeginInit();
            ((ISupportInitialize)(this.tbSQL)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Location = new Point(3, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 92.20779F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 603F));
            this.tableLayoutPanel1.Size = new Size(903, 603);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.Controls.Add(this.groupBox3);
            this.panel2.Location = new Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(445, 597);
            this.panel2.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.panel6);
            this.groupBox3.Location = new Point(3, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(439, 594);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Definicja";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel5);
            this.panel6.Controls.Add(this.label10);
            this.panel6.Controls.Add(this.label4);
            this.panel6.Controls.Add(this.label2);
            this.panel6.Controls.Add(this.tbName);
            this.panel6.Controls.Add(this.tbTemplate);
            this.panel6.Controls.Add(this.tbSQL);
            this.panel6.Controls.Add(this.btTestSQL);
            this.panel6.Controls.Add(this.btTestTemplate);
            this.panel6.Dock = DockStyle.Fill;
            this.panel6.Location = new Point(3, 16);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(433, 575);
            this.panel6.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel5.Controls.Add(this.label11);
            this.panel5.Controls.Add(this.label5);
            this.panel5.Controls.Add(this.label7);
            this.panel5.Controls.Add(this.label6);
            this.panel5.Controls.Add(this.tbDuration);
            this.panel5.Controls.Add(this.cbActive);
            this.panel5.Controls.Add(this.tbTitle);
            this.panel5.Controls.Add(this.tbEmail);
            this.panel5.Location = new Point(10, 412);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(409, 160);
            this.panel5.TabIndex = 23;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label11.Location = new Point(3, 2);
            this.label11.Name = "label11";
            this.label11.Size = new Size(41, 13);
            this.label11.TabIndex = 15;
            this.label11.Text = "Tytuł:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label5.Location = new Point(3, 32);
            this.label5.Name = "label5";
            this.label5.Size = new Size(95, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Adres odbiorcy:";
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.label7.ForeColor = SystemColors.ActiveCaptionText;
            this.label7.Location = new Point(123, 91);
            this.label7.Name = "label7";
            this.label7.Size = new Size(283, 52);
            this.label7.TabIndex = 14;
            this.label7.Text = "Wartość określa ilość dni po który nastąpi ponowne wysłanie. W przypadku wartości &0 - zdarzenie wykonuje się jednorazowo";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label6.Location = new Point(3, 63);
            this.label6.Name = "label6";
            this.label6.Size = new Size(120, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Wykonuj cyklicznie:";
            // 
            // tbDuration
            // 
            this.tbDuration.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbDuration.Location = new Point(123, 63);
            this.tbDuration.Name = "tbDuration";
            this.tbDuration.Size = new Size(283, 25);
            this.tbDuration.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
            this.tbDuration.StateCommon.Border.Rounding = 4;
            this.tbDuration.StateCommon.Border.Width = 1;
            this.tbDuration.TabIndex = 20;
            this.tbDuration.Text = "7";
            this.tbDuration.TextChanged += new EventHandler(this.TbDuration_TextChanged);
            // 
            // cbActive
            // 
            this.cbActive.Location = new Point(6, 140);
            this.cbActive.Name = "cbActive";
            this.cbActive.Size = new Size(126, 20);
            this.cbActive.TabIndex = 20;
            this.cbActive.Values.Text = "Aktywne zdarzenie";
            // 
            // tbTitle
            // 
            this.tbTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbTitle.Location = new Point(123, 2);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new Size(283, 25);
            this.tbTitle.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
            this.tbTitle.StateCommon.Border.Rounding = 4;
            this.tbTitle.StateCommon.Border.Width = 1;
            this.tbTitle.TabIndex = 21;
            // 
            // tbEmail
            // 
            this.tbEmail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbEmail.Location = new Point(123, 32);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new Size(283, 25);
            this.tbEmail.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
            this.tbEmail.StateCommon.Border.Rounding = 4;
            this.tbEmail.StateCommon.Border.Width = 1;
            this.tbEmail.TabIndex = 20;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label10.Location = new Point(10, 17);
            this.label10.Name = "label10";
            this.label10.Size = new Size(107, 13);
            this.label10.TabIndex = 17;
            this.label10.Text = "Nazwa zdarzenia:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label4.Location = new Point(10, 45);
            this.label4.Name = "label4";
            this.label4.Size = new Size(95, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Zapytanie SQL:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new Point(7, 238);
            this.label2.Name = "label2";
            this.label2.Size = new Size(159, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Szablon wiadomości Email:";
            // 
            // tbName
            // 
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.Location = new Point(136, 17);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(283, 25);
            this.tbName.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
            this.tbName.StateCommon.Border.Rounding = 4;
            this.tbName.StateCommon.Border.Width = 1;
            this.tbName.TabIndex = 22;
            // 
            // tbTemplate
            // 
            this.tbTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbTemplate.AutoCompleteBracketsList = new char[] { '(', ')', '{', '}', '[', ']', '\"', '\"', '\'', '\'' };
            this.tbTemplate.AutoIndentCharsPatterns = "";
            this.tbTemplate.AutoScrollMinSize = new Size(27, 14);
            this.tbTemplate.BackBrush = null;
            this.tbTemplate.CharHeight = 14;
            this.tbTemplate.CharWidth = 8;
            this.tbTemplate.CommentPrefix = null;
            this.tbTemplate.Cursor = Cursors.IBeam;
            this.tbTemplate.DisabledColor = Color.FromArgb(100, 180, 180, 180);
            this.tbTemplate.Font = new Font("Courier New", 9.75F);
            this.tbTemplate.IsReplaceMode = false;
            this.tbTemplate.LeftBracket = '<';
            this.tbTemplate.LeftBracket2 = '(';
            this.tbTemplate.Location = new Point(13, 260);
            this.tbTemplate.Name = "tbTemplate";
            this.tbTemplate.Paddings = new Padding(0);
            this.tbTemplate.RightBracket = '>';
            this.tbTemplate.RightBracket2 = ')';
            this.tbTemplate.SelectionColor = Color.FromArgb(60, 0, 0, 255);
            this.tbTemplate.ServiceColors = ((ServiceColors)(resources.GetObject("tbTemplate.ServiceColors")));
            this.tbTemplate.Size = new Size(406, 109);
            this.tbTemplate.TabIndex = 8;
            this.tbTemplate.Zoom = 100;
            // 
            // tbSQL
            // 
            this.tbSQL.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbSQL.AutoCompleteBracketsList = new char[] { '(', ')', '{', '}', '[', ']', '\"', '\"', '\'', '\'' };
            this.tbSQL.AutoIndentCharsPatterns = "";
            this.tbSQL.AutoScrollMinSize = new Size(27, 14);
            this.tbSQL.BackBrush = null;
            this.tbSQL.CharHeight = 14;
            this.tbSQL.CharWidth = 8;
            this.tbSQL.CommentPrefix = "--";
            this.tbSQL.Cursor = Cursors.IBeam;
            this.tbSQL.DisabledColor = Color.FromArgb(100, 180, 180, 180);
            this.tbSQL.Font = new Font("Courier New", 9.75F);
            this.tbSQL.IsReplaceMode = false;
            this.tbSQL.LeftBracket = '(';
            this.tbSQL.Location = new Point(13, 61);
            this.tbSQL.Name = "tbSQL";
            this.tbSQL.Paddings = new Padding(0);
            this.tbSQL.RightBracket = ')';
            this.tbSQL.SelectionColor = Color.FromArgb(60, 0, 0, 255);
            this.tbSQL.ServiceColors = ((ServiceColors)(resources.GetObject("tbSQL.ServiceColors")));
            this.tbSQL.Size = new Size(406, 137);
            this.tbSQL.TabIndex = 0;
            this.tbSQL.Zoom = 100;
            // 
            // btTestSQL
            // 
            this.btTestSQL.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btTestSQL.Location = new Point(270, 204);
            this.btTestSQL.Name = "btTestSQL";
            this.btTestSQL.Size = new Size(149, 31);
            this.btTestSQL.TabIndex = 20;
            this.btTestSQL.Values.Image = Resources.analysis;
            this.btTestSQL.Values.Text = "Przetestuj zapytanie";
            this.btTestSQL.Click += new EventHandler(this.BtTestSQL_Click);
            // 
            // btTestTemplate
            // 
            this.btTestTemplate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btTestTemplate.Location = new Point(270, 375);
            this.btTestTemplate.Name = "btTestTemplate";
            this.btTestTemplate.Size = new Size(149, 31);
            this.btTestTemplate.TabIndex = 21;
            this.btTestTemplate.Values.Image = Resources.analysis;
            this.btTestTemplate.Values.Text = "Przetestuj szablon";
            this.btTestTemplate.Click += new EventHandler(this.BtTestTemplate_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(454, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(446, 597);
            this.panel1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Controls.Add(this.linkPreview);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.wbTemplateViewer);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(446, 594);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Podgląd";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new Point(9, 36);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new Size(417, 195);
            this.dataGridView1.StateCommon.BackStyle = PaletteBackStyle.GridBackgroundList;
            this.dataGridView1.StateCommon.HeaderColumn.Border.DrawBorders = PaletteDrawBorders.All;
            this.dataGridView1.TabIndex = 10;
            // 
            // linkPreview
            // 
            this.linkPreview.AutoSize = true;
            this.linkPreview.Location = new Point(6, 301);
            this.linkPreview.Name = "linkPreview";
            this.linkPreview.Size = new Size(50, 13);
            this.linkPreview.TabIndex = 9;
            this.linkPreview.TabStop = true;
            this.linkPreview.Text = "Uruchom";
            this.linkPreview.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkPreview_LinkClicked);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = Color.Black;
            this.label9.Location = new Point(6, 276);
            this.label9.Name = "label9";
            this.label9.Size = new Size(350, 26);
            this.label9.TabIndex = 8;
            this.label9.Text = "Podgląd wykorzystuje wbudowaną przeglądarkę IE.\r\nZalecamy uruchomienie podglądu w domyślnej przeglądarce systemowej.\r\n";
            // 
            // wbTemplateViewer
            // 
            this.wbTemplateViewer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.wbTemplateViewer.Location = new Point(9, 317);
            this.wbTemplateViewer.MinimumSize = new Size(20, 20);
            this.wbTemplateViewer.Name = "wbTemplateViewer";
            this.wbTemplateViewer.Size = new Size(417, 260);
            this.wbTemplateViewer.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new Point(6, 254);
            this.label3.Name = "label3";
            this.label3.Size = new Size(126, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Podgląd wiadomości:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new Point(6, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(104, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Wynik zapytania:";
            // 
            // panel3
            // 
            this.panel3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel3.Location = new Point(6, 421);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(759, 157);
            this.panel3.TabIndex = 19;
            // 
            // panel4
            // 
            this.panel4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel4.Controls.Add(this.btDelete);
            this.panel4.Controls.Add(this.btSave);
            this.panel4.Location = new Point(457, 618);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(446, 35);
            this.panel4.TabIndex = 4;
            // 
            // btDelete
            // 
            this.btDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btDelete.Location = new Point(233, 1);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new Size(102, 31);
            this.btDelete.TabIndex = 23;
            this.btDelete.Values.Image = Resources.delete_button;
            this.btDelete.Values.Text = "  Usuń";
            this.btDelete.Visible = false;
            this.btDelete.Click += new EventHandler(this.BtDelete_Click);
            // 
            // btSave
            // 
            this.btSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btSave.Location = new Point(341, 1);
            this.btSave.Name = "btSave";
            this.btSave.Size = new Size(102, 31);
            this.btSave.TabIndex = 22;
            this.btSave.Values.Image = Resources.save;
            this.btSave.Values.Text = "  Zapisz";
            this.btSave.Click += new EventHandler(this.BtSave_Click);
            // 
            // panel7
            // 
            this.panel7.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel7.Controls.Add(this.btExport);
            this.panel7.Location = new Point(3, 618);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(446, 35);
            this.panel7.TabIndex = 5;
            // 
            // btExport
            // 
            this.btExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btExport.Location = new Point(3, 0);
            this.btExport.Name = "btExport";
            this.btExport.Size = new Size(159, 31);
            this.btExport.TabIndex = 24;
            this.btExport.Values.Image = Resources.export;
            this.btExport.Values.Text = "  Zapisz konfiguracje";
            this.btExport.Click += new EventHandler(this.BtExport_Click);
            // 
            // AddReport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(909, 659);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel4);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(925, 698);
            this.Name = "AddReport";
            this.Text = "SQLNotify  - Powiadomienia E-Mail | Dodaj zdarzenie";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((ISupportInitialize)(this.tbTemplate)).EndInit();
            ((ISupportInitialize)(this.tbSQL)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Container for non-control components, disposed in Dispose.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel2;
        private Label label4;
        private SQLFastColoredTextBox tbSQL;
        private Panel panel1;
        private GroupBox groupBox1;
        private Label label1;
        private HtmlFastColoredTextBox tbTemplate;
        private Label label2;
        private WebBrowser wbTemplateViewer;
        private Label label3;
        private Label label5;
        private Label label7;
        private Label label6;
        private LinkLabel linkPreview;
        private Label label9;
        private Label label10;
        private Panel panel4;
        private Panel panel3;
        private Label label11;
        private KryptonMaskedTextBox tbDuration;
        private KryptonTextBox tbEmail;
        private KryptonTextBox tbTitle;
        private KryptonCheckBox cbActive;
        private KryptonButton btTestSQL;
        private KryptonButton btTestTemplate;
        private KryptonDataGridView dataGridView1;
        private KryptonTextBox tbName;
        private KryptonButton btDelete;
        private KryptonButton btSave;
        private GroupBox groupBox3;
        private Panel panel6;
        private Panel panel5;
        private Panel panel7;
        private KryptonButton btExport;
    }
}
