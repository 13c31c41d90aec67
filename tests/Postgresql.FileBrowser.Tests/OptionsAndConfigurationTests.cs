/*
 * Checks how CLIManager.Parse maps each verb to its options type, how PrepareProperty cleans the
 * parsed strings, and how Configuration builds the main and common connection strings from
 * configure.ini in the current directory.
 */
using System;
using System.IO;
using Postgresql.FileBrowser.CLI;
using Xunit;

namespace Postgresql.FileBrowser.Tests
{
    public class OptionsAndConfigurationTests
    {
        [Theory]
        [InlineData("upload -s a.txt -d /", OptionsEnum.UploadOptions, typeof(UploadOptions))]
        [InlineData("download -s / -d out", OptionsEnum.DownloadOptions, typeof(DownloadOptions))]
        [InlineData("remove -s /a", OptionsEnum.RemoveOperations, typeof(RemoveOperations))]
        [InlineData("tryUpdateProgram -v 1 -d x", OptionsEnum.TryUpdateProgram, typeof(TryUpdateProgramOptions))]
        public void ParseMapsEachVerbToItsOptions(string args, OptionsEnum expected, Type type)
        {
            // The sample lines hold no quoted spaces, so a plain split gives the same words a
            // shell would.
            Assert.Equal(expected, CLIManager.Parse(args.Split(' '), out object options));
            Assert.IsType(type, options);
        }

        [Fact]
        public void ParseOfNoVerbOrAnUnknownOneGivesNoneAndNoOptions()
        {
            // Neither an empty argument list nor an unknown verb gives an options object.
            Assert.Equal(OptionsEnum.None, CLIManager.Parse(new string[0], out object none));
            Assert.Null(none);
            Assert.Equal(OptionsEnum.None, CLIManager.Parse(new[] { "format", "-s", "/" }, out object unknown));
            Assert.Null(unknown);
        }

        [Fact]
        public void PreparePropertyCleansEveryStringAndKeepsTheRest()
        {
            // " =1.2= " loses its spaces and equals signs, the Windows path's backslashes become
            // forward slashes, "-p 42" becomes the integer 42 and the bare "-r" sets Run.
            CLIManager.Parse(new[] { "tryUpdateProgram", "-v", " =1.2= ", "-d", "=C:\\inst\\setup.exe", "-p", "42", "-r" }, out object parsed);
            var options = (TryUpdateProgramOptions)parsed;

            options.PrepareProperty();

            Assert.Equal("1.2", options.Version);
            Assert.Equal("C:/inst/setup.exe", options.InstPath);
            Assert.Equal(42, options.Pid);
            Assert.True(options.Run);
        }

        [Fact]
        public void ConfigurationBuildsBothConnectionsFromConfigureIni()
        {
            // Building a WorkFolder also empties the repository, as in every other test that uses
            // one.
            using (var work = new WorkFolder())
            {
                // The value after "#" splits on ":" into host, port and the suffix that ends the
                // database name: dbhost, 6543 and abc here.
                File.WriteAllText(Path.Combine(work.Dir, "configure.ini"), "[connections]\nmain = name#dbhost:6543:abc\n");
                var configuration = new Configuration();

                Assert.Equal("Server=dbhost;Port=6543;User id=varicouser;Password=DB_PASSWORD_PLACEHOLDER;Database=valdaza_o_abc", configuration.ConnectionString);
                Assert.Equal("valdaza_o_abc", configuration.DatabaseName);
                Assert.Equal("valdaza_o__", configuration.CommonDatabaseName);
                Assert.Equal("Server=dbhost;Port=6543;User id=varicouser;Password=DB_PASSWORD_PLACEHOLDER;Database=valdaza_o__", configuration.CommonConnectionString);
                Assert.Equal(Path.Combine(work.Dir, "downloaded"), configuration.DownloadedFileDir);

                // The same instance now throws for a line without "#", so ConnectionString reads
                // configure.ini again on each access instead of caching it.
                File.WriteAllText(Path.Combine(work.Dir, "configure.ini"), "[connections]\nmain = dbhost:6543:abc\n");
                Assert.Throws<IndexOutOfRangeException>(() => configuration.ConnectionString);

                // Without Postgresql.FileBrowser.ini the constructor throws a plain Exception
                // whose message names that file.
                File.Delete(Path.Combine(work.Dir, "Postgresql.FileBrowser.ini"));
                Assert.Equal("Brak pliku konfiguracyjnego (Postgresql.FileBrowser.ini)", Assert.Throws<Exception>(() => new Configuration()).Message);
            }
        }
    }
}
