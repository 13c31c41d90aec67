/*
 * Tests the report editing dialog against a live PostgreSQL database. The constructor empties the
 * report table, rebuilds a three-row dialog_orders table and shows the dialog. Each test then sets
 * the dialog's private fields, calls its click handlers by reflection and checks the results: the
 * grid, the written HTML, the stored reports, or the text of a modal box answered through
 * Dialogs.Answer. A save only reaches the database when the test calls Program.SaveResult after
 * the handler, with the edited report's id or null for a new one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Newtonsoft.Json;
using Npgsql;
using SQLNotify.App.DB;
using SQLNotify.UI.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SQLNotify.App.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own work folder, its own
    /// emptied tables and its own new dialog.
    /// </summary>
    public class DialogJobsTests : IDisposable
    {
        /// <summary>
        /// This initializer runs before the constructor body. It switches the current directory to
        /// a temp folder holding the copied configure.ini and settings file, which Config and
        /// Settings.Load then read.
        /// </summary>
        private readonly WorkFolder _work = new WorkFolder();
        private readonly Repository _repository;
        private readonly AddReport _dialog = new AddReport();

        public DialogJobsTests()
        {
            // As Program.Main joins them for the dialog.
            HandlebarsHelper.Init();
            var connection = new Config().DatabaseConnection;
            _repository = new Repository(connection.ConnectionString);
            // These are static members, so each test's constructor replaces the connection and
            // settings that the previous test left behind.
            ReportWindowsService.Connection = new NpgsqlConnection(connection.ConnectionString);
            ReportWindowsService.Settings = Settings.Load();
            using (var db = new NpgsqlConnection(connection.ConnectionString))
            {
                db.Open();
                // Every test starts with no saved report and exactly the three orders inserted
                // below.
                new NpgsqlCommand("delete from report; drop table if exists dialog_orders; create table dialog_orders (customer text, placed text)", db).ExecuteNonQuery();
                foreach (var customer in new[] { "Anna", "Jan", "Ola" })
                {
                    var insert = new NpgsqlCommand("insert into dialog_orders values (@customer, @placed)", db);
                    insert.Parameters.AddWithValue("customer", customer);
                    // The last digit of placed is the length of the name: 4 for Anna, 3 for Jan
                    // and Ola.
                    insert.Parameters.AddWithValue("placed", "2026-12-0" + customer.Length);
                    insert.ExecuteNonQuery();
                }
            }
            // The dialog is shown without blocking, so the tests can pump its message loop through
            // Dialogs.WaitFor.
            _dialog.Show();
        }

        public void Dispose()
        {
            _dialog.Dispose();
            _work.Dispose();
        }

        private void Fill(string name)
        {
            _dialog.Field<KryptonTextBox>("tbName").Text = name;
            _dialog.Field<KryptonTextBox>("tbEmail").Text = "{{customer}}@localhost";
            _dialog.Field<SQLFastColoredTextBox>("tbSQL").Text = "select customer, placed from dialog_orders order by customer";
            _dialog.Field<HtmlFastColoredTextBox>("tbTemplate").Text = "<p>{{customer}} {{@date placed \"yyyy/MM/dd\"}}</p>";
            _dialog.Field<KryptonMaskedTextBox>("tbDuration").Text = "3";
            _dialog.Field<KryptonTextBox>("tbTitle").Text = "Zamówienie {{customer}}";
            _dialog.Field<KryptonCheckBox>("cbActive").Checked = true;
        }

        [Fact]
        public void TestingTheSqlFillsTheGridThenTheTemplateTestWritesTheHtml()
        {
            Fill("orders");
            var testTemplate = _dialog.Field<KryptonButton>("btTestTemplate");
            Assert.False(testTemplate.Enabled);

            // The handler finishes later, so the test pumps messages until the template button
            // becomes enabled.
            _dialog.Invoke("BtTestSQL_Click");
            Dialogs.WaitFor(() => testTemplate.Enabled);

            var grid = _dialog.Field<KryptonDataGridView>("dataGridView1");
            Assert.Equal(new[] { "customer", "placed" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Equal(new[] { "Anna", "Jan", "Ola" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            // Row 1 is Jan, because the query orders rows by customer, and his placed value ends
            // in 3.
            Assert.Equal("2026-12-03", grid.Rows[1].Cells[1].Value);

            // One second of slack lets the file filter below pass even with coarse timestamps.
            var before = DateTime.Now.AddSeconds(-1);
            _dialog.Invoke("BtTestTemplate_Click");
            Dialogs.WaitFor(() => _dialog.Enabled);

            // Other .html files may sit in the temp folder, so the newest one written since before
            // is the one checked.
            var file = new DirectoryInfo(Path.GetTempPath()).GetFiles("*.html").Where(f => f.LastWriteTime >= before).OrderBy(f => f.LastWriteTime).Last();
            // Each row is rendered through the template and the results are joined inside one
            // html/body wrapper. For example, Anna's day 4 comes out in the slashed format.
            Assert.Equal("<html><body><p>Anna 2026/12/04</p><p>Jan 2026/12/03</p><p>Ola 2026/12/03</p></body></html>", File.ReadAllText(file.FullName));
        }

        [Fact]
        public void TestingASqlWithoutRowsEmptiesTheGridAndAFailingOneShowsItsError()
        {
            Fill("orders");
            var grid = _dialog.Field<KryptonDataGridView>("dataGridView1");
            _dialog.Field<SQLFastColoredTextBox>("tbSQL").Text = "select customer from dialog_orders where false";

            _dialog.Invoke("BtTestSQL_Click");
            Dialogs.WaitFor(() => _dialog.Enabled);
            Assert.Equal(0, grid.Rows.Count);

            _dialog.Field<SQLFastColoredTextBox>("tbSQL").Text = "select * from missing_table";
            // The box is modal, so the answer has to be armed before the click. Its timer presses
            // OK and captures the box's text.
            var message = Dialogs.Answer("OK");
            _dialog.Invoke("BtTestSQL_Click");
            Dialogs.WaitFor(() => _dialog.Enabled && message() != null);
            Assert.Contains("missing_table", message());
        }

        [Fact]
        public void DurationKeepsOnlyDigitsWithoutLeadingZeros()
        {
            var duration = _dialog.Field<KryptonMaskedTextBox>("tbDuration");
            // The letter and the leading zero are both dropped, which leaves 12. Text with no
            // digits at all leaves the field empty.
            duration.Text = "0a12";
            Assert.Equal("12", duration.Text);
            duration.Text = "x";
            Assert.Equal("", duration.Text);
        }

        [Fact]
        public void SaveStoresANewReportAndEditModeChangesIt()
        {
            Fill("orders");
            _dialog.Invoke("BtSave_Click");
            Program.SaveResult(_dialog, _repository, null);

            var saved = _repository.Reports.Single();
            // The duration text "3" is stored as the integer 3.
            Assert.Equal(new object[] { "orders", "{{customer}}@localhost", 3, true, "Zamówienie {{customer}}" },
                new object[] { saved.Name, saved.Email, saved.Duration, saved.Active, saved.Title });

            using (var edit = new AddReport())
            {
                edit.Show();
                // The report is assigned after Show. Edit mode then changes the window title,
                // shows the delete button and fills the fields.
                edit.Report = saved;
                Assert.Equal("SQLNotify  - Powiadomienia E-Mail  | Modyfikacja zdarzenia", edit.Text);
                Assert.True(edit.Field<KryptonButton>("btDelete").Visible);
                Assert.Equal("3", edit.Field<KryptonMaskedTextBox>("tbDuration").Text);

                edit.Field<KryptonTextBox>("tbName").Text = "renamed";
                edit.Invoke("BtSave_Click");
                // Passing saved.Id updates the same row instead of adding one, as the check on ids
                // below confirms.
                Program.SaveResult(edit, _repository, saved.Id);
            }

            Assert.Equal(new[] { saved.Id }, _repository.Reports.Select(r => r.Id));
            Assert.Equal("renamed", _repository.Reports.Single().Name);
        }

        [Fact]
        public void SaveWithAnEmptyFieldShowsTheDialogsMessageAndSavesNothing()
        {
            Fill("orders");
            _dialog.Field<KryptonTextBox>("tbTitle").Text = "";
            var message = Dialogs.Answer("OK");

            _dialog.Invoke("BtSave_Click");
            Program.SaveResult(_dialog, _repository, null);

            Assert.Equal("Należy uzupełnić wszystkie pola formularza", message());
            // SuccessForm stays false, so SaveResult stores nothing.
            Assert.False(_dialog.SuccessForm);
            Assert.Empty(_repository.Reports);
        }

        [Fact]
        public void DeleteAsksAndThenRemovesTheReport()
        {
            var report = new Report { Name = "x", Email = "a@localhost", SQL = "select 1", Template = "t", Duration = 0, Active = true, Title = "t" };
            _repository.Save(report);
            _dialog.Report = report;
            var message = Dialogs.Answer("Yes");

            _dialog.Invoke("BtDelete_Click");
            // Answering Yes clears the dialog's Report, and SaveResult with the id then deletes
            // the stored row.
            Program.SaveResult(_dialog, _repository, report.Id);

            Assert.Equal("Czy napewno chcesz usunąć zdarzenie?", message());
            Assert.Null(_dialog.Report);
            Assert.Empty(_repository.Reports);
        }

        [Fact]
        public void ExportWritesTheDefinitionAsJson()
        {
            Fill("exported");
            // Mono's file dialog reopens the folder it remembers from its last use, which may be gone.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "mwf_config"));
            var path = Path.Combine(_work.Dir, "report.json");
            // The fill step finds the file name entry by its exact ComboBox type and DropDown
            // style, which excludes subclasses, and types the target path into it.
            Dialogs.Answer("Save", form => Dialogs.All(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path);

            _dialog.Invoke("BtExport_Click");

            var exported = JsonConvert.DeserializeObject<Report>(File.ReadAllText(path));
            Assert.Equal("exported", exported.Name);
            Assert.Equal(3, exported.Duration);

            // With the duration blanked, export shows a message box instead. The test only waits
            // until that box has been answered.
            _dialog.Field<KryptonMaskedTextBox>("tbDuration").Text = "";
            var message = Dialogs.Answer("OK");
            _dialog.Invoke("BtExport_Click");
            Dialogs.WaitFor(() => message() != null);
        }
    }
}
