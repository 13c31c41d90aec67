/*
 * Defines the program's command-line verbs and turns an argument array into one typed options
 * object plus an enum tag. Parse hands the arguments to CommandLineParser, which picks the verb
 * class whose Verb attribute matches the first argument. The lambda for that class stores the
 * instance and returns its OptionsEnum value. Callers switch on that value and cast the out object
 * to the matching class. PrepareProperty is not called by Parse, so callers must invoke it to
 * normalise string options.
 */
using System.Reflection;
using CommandLine;
using CommandLine.Text;

namespace Postgresql.FileBrowser.CLI
{
    public class BaseOptions
    {
        /// <summary>
        /// Has no Option attribute, so the parser never fills it from the command line; it stays
        /// false unless set in code.
        /// </summary>
        public bool Silent { get; set; }

        /// <summary>
        /// Reflects over the runtime type, so it reaches the string properties of whichever verb
        /// class was parsed. Non-string properties such as Pid and Run are untouched, and null
        /// strings are skipped.
        /// </summary>
        public void PrepareProperty()
        {
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                if (property.PropertyType == typeof(string))
                {
                    string value = (string)property.GetValue(this);
                    if (value == null)
                        continue;
                    // Stripping "=" and swapping backslashes run before Trim, so spaces exposed by
                    // removing "=" are trimmed too. For example, "= C:\data " becomes " C:\data ",
                    // then " C:/data ", then "C:/data".
                    value = value.Replace("=", "");
                    value = value.Replace("\\", "/");
                    value = value.Trim();
                    property.SetValue(this, value);
                }
            }
        }
    }

    public static class CLIManager
    {
        public static OptionsEnum Parse(string[] args, out object options)
        {
            // Stays null when NullInstance matches or parsing fails, so options is null whenever
            // None is returned.
            object parsed = null;
            int result = Parser.Default.ParseArguments<UploadOptions,
                                                       DownloadOptions, 
                                                       RemoveOperations,
                                                       TryUpdateProgramOptions,
                                                       NullInstance>
                                                       (args).MapResult(
               (UploadOptions opts) => { parsed = opts; return (int)OptionsEnum.UploadOptions; }, 
               (DownloadOptions opts) => { parsed = opts; return (int)OptionsEnum.DownloadOptions; }, 
               (RemoveOperations opts) => { parsed = opts; return (int)OptionsEnum.RemoveOperations; },
               (TryUpdateProgramOptions opts) => { parsed = opts; return (int)OptionsEnum.TryUpdateProgram; },
               (NullInstance nil) => { return (int)OptionsEnum.None; },
               errs => (int)OptionsEnum.None
               );
            options = parsed;
            return (OptionsEnum)result;
        }
    }

    [Verb("upload", HelpText = "Dodanie lokalnego pliku lub katalogu do bazy danych.")]
    public class UploadOptions : BaseOptions
    {
        [Option('s', "source", Required = false, HelpText = "Ścieżka do lokalnego pliku lub katalogu.")]
        public string LocalPath { get; set; }

        [Option('d', "destination", Required = false, HelpText = "Wirtualna ścieżka bazodanowa.")]
        public string DBPath { get; set; }
    }

    [Verb("download", HelpText = "Pobranie na lokalny dysk pliku lub katalogu z bazy danych.")]
    public class DownloadOptions : BaseOptions
    {
        [Option('s', "source", Required = false, HelpText = "Wirtualna ścieżka bazodanowa.")]
        public string DBPath { get; set; }

        [Option('d', "destination", Required = false, HelpText = "Ścieżka do lokalnego katalogu.")]
        public string LocalPath { get; set; }
    }

    [Verb("remove", HelpText = "Usunięcie pliku lub katalogu z bazy danych.")]
    public class RemoveOperations : BaseOptions
    {
        [Option('s', "source", Required = false, HelpText = "Wirtualna ścieżka bazodanowa.")]
        public string DBPath { get; set; }
    }

    [Verb("tryUpdateProgram", HelpText = "")]
    public class TryUpdateProgramOptions : BaseOptions
    {
        [Option('v', "version", Required = false, HelpText = "")]
        public string Version { get; set; }

        [Option('d', "destination", Required = false, HelpText = "")]
        public string InstPath { get; set; }

        /// <summary>
        /// Nullable so that an absent --pid can be told apart from an explicit 0.
        /// </summary>
        [Option('p', "pid", Required = false, HelpText = "")]
        public int? Pid { get; set; }

        [Option('r', "run", Required = false, HelpText = "")]
        public bool Run { get; set; }
    }

    /// <summary>
    /// Parse casts these values to int and back, so each verb lambda must return a distinct member.
    /// </summary>
    public enum OptionsEnum
    {
        None = 0,
        UploadOptions = 1,
        DownloadOptions = 2,
        RemoveOperations = 3,
        TryUpdateProgram = 4
    }
}
