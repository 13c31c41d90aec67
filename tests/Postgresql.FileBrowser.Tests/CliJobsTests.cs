/*
 * Runs the file browser program from the command line, and its repository directly, against the
 * test database. WorkFolder builds a temp folder holding copies of both settings files, makes it
 * the current directory and empties the repository, so each test starts clean. Run starts the
 * program under mono with no display and fails the test if the program exits with a non-zero code
 * or takes longer than two minutes. All of this shares the current directory, one static
 * repository and the database, which is why parallel tests are turned off for the whole assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Npgsql;
using Postgresql.FileBrowser.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Postgresql.FileBrowser.Tests
{
    /// <summary>
    /// A working folder with the test settings (database valdaza_o_test), emptied before each test.
    /// </summary>
    public class WorkFolder : IDisposable
    {
        /// <summary>
        /// The current directory is changed below, so the starting one is kept to restore in
        /// Dispose.
        /// </summary>
        private readonly string _start = Directory.GetCurrentDirectory();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "pgfb-" + Guid.NewGuid().ToString("N"));

        public WorkFolder()
        {
            Directory.CreateDirectory(Dir);
            foreach (var ini in new[] { "configure.ini", "Postgresql.FileBrowser.ini" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ini), Path.Combine(Dir, ini));
            // Configuration is built from the current directory, so from here on it reads this
            // folder's copies.
            Directory.SetCurrentDirectory(Dir);
            // Deleting "/" removes every entry, so each WorkFolder, including those other test
            // classes build, starts with an empty repository.
            Repository().Delete("/");
        }

        public string Write(string relative, string content)
        {
            var path = Path.Combine(Dir, relative);
            // Creates any missing parent folders, so nested relative paths such as
            // "src/sub/deep/b.txt" can be written directly.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>Runs the program as a user does, without a display: an error box would end it.</summary>
        public void Run(params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Postgresql.FileBrowser.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                WorkingDirectory = Dir,
            };
            info.EnvironmentVariables.Remove("DISPLAY");
            using (var process = Process.Start(info))
            {
                // Standard error is read asynchronously before the wait, so a chatty program
                // cannot block on a full pipe while the test waits for it to exit.
                var error = process.StandardError.ReadToEndAsync();
                Assert.True(process.WaitForExit(120000), "program did not end");
                // On a non-zero exit, the failure message is whatever the program wrote to
                // standard error.
                Assert.True(process.ExitCode == 0, error.Result);
            }
        }

        // FileRepository maps with AutoMapper's static Mapper, which a process initializes once.
        private static FileRepository _repository;

        public static FileRepository Repository()
        {
            // Built once, on the first call, from the Configuration of whatever folder is current
            // at that moment; every later WorkFolder reuses that connection.
            return _repository ?? (_repository = new FileRepository(new DBContext(new Configuration().ConnectionString)));
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_start);
            Directory.Delete(Dir, true);
        }
    }

    public class CliJobsTests : IDisposable
    {
        /// <summary>
        /// xUnit constructs this class anew for each test, so every test gets its own folder, and
        /// Dispose removes it again.
        /// </summary>
        private readonly WorkFolder _work = new WorkFolder();

        public void Dispose()
        {
            _work.Dispose();
        }

        [Fact]
        public void UploadedFolderAndFileComeBackByteForByte()
        {
            _work.Write("src/a.txt", "alpha");
            _work.Write("src/sub/deep/b.txt", "beta");
            var single = _work.Write("one.txt", "single");
            using (var connection = new NpgsqlConnection(new Configuration().ConnectionString))
            {
                // Ids past the 16-bit range.
                connection.Open();
                // greatest leaves the sequence alone if it is already past 40000.
                new NpgsqlCommand("select setval('files__id_seq', greatest(nextval('files__id_seq'), 40000))", connection).ExecuteScalar();
            }

            // A folder goes in under "/" with its whole tree, then a single file goes into the
            // existing /src/sub.
            _work.Run("upload", "-s", Path.Combine(_work.Dir, "src"), "-d", "/");
            _work.Run("upload", "-s", single, "-d", "/src/sub");

            var files = WorkFolder.Repository().GetAll();
            Assert.Equal(new[] { "/src", "/src/a.txt", "/src/sub", "/src/sub/deep", "/src/sub/deep/b.txt", "/src/sub/one.txt" },
                files.Select(f => f.Path).OrderBy(p => p, StringComparer.Ordinal));
            Assert.All(files, f => Assert.True(f.AddStamp.HasValue));
            // A folder's size is the sum of the files below it: b.txt (4 bytes, in a subfolder)
            // plus one.txt (6 bytes) gives 10.
            Assert.Equal(4 + 6, files.Single(f => f.Path == "/src/sub").Size);

            // Downloads rebuild the full stored path under the target, so /src/sub lands in
            // folder/src/sub and its parent's other files stay out.
            _work.Run("download", "-s", "/src/sub", "-d", "folder");
            _work.Run("download", "-s", "/src/a.txt", "-d", "file");
            _work.Run("download", "-s", "/", "-d", "all");

            Assert.Equal("beta", File.ReadAllText(Path.Combine(_work.Dir, "folder/src/sub/deep/b.txt")));
            Assert.Equal("single", File.ReadAllText(Path.Combine(_work.Dir, "folder/src/sub/one.txt")));
            Assert.False(File.Exists(Path.Combine(_work.Dir, "folder/src/a.txt")));
            // Downloading a single file creates its parent folder and nothing else in it.
            Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(Path.Combine(_work.Dir, "file/src")).Select(Path.GetFileName));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(_work.Dir, "all/src/a.txt")));
            Assert.Equal("single", File.ReadAllText(Path.Combine(_work.Dir, "all/src/sub/one.txt")));
        }

        [Fact]
        public void RemoveTakesAnEntryWithItsChildrenAndSlashTakesAll()
        {
            _work.Write("x/a.txt", "a");
            _work.Write("y/b.txt", "b");
            var repository = WorkFolder.Repository();
            // Set up through the repository itself, so only the remove commands go through the
            // program.
            repository.UploadFiles(Path.Combine(_work.Dir, "x"), "/");
            repository.UploadFiles(Path.Combine(_work.Dir, "y"), "/");

            _work.Run("remove", "-s", "/x");
            // Removing /x takes /x/a.txt with it and leaves the /y tree untouched.
            Assert.Equal(new[] { "/y", "/y/b.txt" }, repository.GetAll().Select(f => f.Path).OrderBy(p => p));

            _work.Run("remove", "-s", "/");
            Assert.Empty(repository.GetAll());
        }

        [Fact]
        public void TryUpdateProgramWritesTheInstallerOfThisDatabaseAndVersion()
        {
            var common = new Configuration().CommonConnectionString;
            using (var connection = new NpgsqlConnection(common))
            {
                connection.Open();
                // Removes rows left by an earlier run, since inst lives in the common database,
                // which WorkFolder does not empty.
                new NpgsqlCommand("delete from inst where dbname in ('test', 'other')", connection).ExecuteNonQuery();
                // Only the first row matches both this database and version 9.1; each of the
                // others differs in just one of the two, so a wrong match would write a different
                // text.
                foreach (var row in new[] { new[] { "test", "9.1", "wanted" }, new[] { "other", "9.1", "wrong database" }, new[] { "test", "9.0", "wrong version" } })
                {
                    // lo_from_bytea with oid 0 lets the server choose the large object's oid.
                    var insert = new NpgsqlCommand("insert into inst (loid, vname, dbname) values (lo_from_bytea(0, @data), @version, @db)", connection);
                    insert.Parameters.AddWithValue("data", System.Text.Encoding.UTF8.GetBytes(row[2]));
                    insert.Parameters.AddWithValue("version", row[1]);
                    insert.Parameters.AddWithValue("db", row[0]);
                    insert.ExecuteNonQuery();
                }
            }

            // The leading "=" and the trailing space must be cleaned off the path before it is
            // used, as PrepareProperty does.
            _work.Run("tryUpdateProgram", "-v", "9.1", "-d", "=" + Path.Combine(_work.Dir, "inst", "setup.exe") + " ");

            Assert.Equal("wanted", File.ReadAllText(Path.Combine(_work.Dir, "inst", "setup.exe")));
            // A short-lived process whose id is passed with -p; the program has to have ended it,
            // or waited for it, before it exits.
            using (var running = Process.Start(new ProcessStartInfo("sleep", "3") { UseShellExecute = false }))
            {
                _work.Run("tryUpdateProgram", "-v", "9.1", "-d", Path.Combine(_work.Dir, "inst", "setup.exe"), "-p", running.Id.ToString());
                Assert.True(running.HasExited);
            }
        }

        [Fact]
        public void DownloadOfAMissingPathFailsWithTheRepositoryMessage()
        {
            var ex = Assert.Throws<FileNotFoundException>(() => WorkFolder.Repository().DownloadFiles("/nope", _work.Dir));
            Assert.Equal("Plik /nope nie został znaleziony w bazie.", ex.Message);
        }

        [Fact]
        public void DownloadRefusesAnEntryThatLeavesTheTargetFolder()
        {
            var repository = WorkFolder.Repository();
            // Uploading with ".." as the destination stores an entry whose path points above the
            // root.
            repository.UploadFiles(_work.Write("in/evil.txt", "x"), "..");

            // The download must throw before writing anything, leaving no file beside the target
            // and not even creating the target folder.
            Assert.Throws<IOException>(() => repository.DownloadFiles("/", Path.Combine(_work.Dir, "target")));
            Assert.False(File.Exists(Path.Combine(_work.Dir, "evil.txt")));
            Assert.False(Directory.Exists(Path.Combine(_work.Dir, "target")));
        }
    }
}
