using HandlebarsDotNet;
using Npgsql;
using SQLNotify.App.Extensions;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SQLNotify.App
{
    /// <summary>
    /// What the report dialog runs: its query tests and its template previews.
    /// </summary>
    public static class ReportWindowsService
    {
        public static NpgsqlConnection Connection { get; set; }

        public static Settings Settings { get; set; }

        /// <summary>Rows as Dictionary&lt;string, object&gt; keyed by column name.</summary>
        public static Task<List<object>> ExecuteSQLAsync(string sql)
        {
            return Connection.Select<object>(sql);
        }

        /// <summary>Renders the template for every row inside Settings.BaseTemplate and returns the HTML file's path.</summary>
        public static Task<string> CreateHtmlTemplate(List<object> rows, string template)
        {
            return Task.Run(() =>
            {
                var bodyTemplate = Handlebars.Compile(template);
                var content = string.Concat(rows.Select(row => bodyTemplate(row)));
                var html = Handlebars.Compile(Settings.BaseTemplate)(new { Content = content });

                var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".html");
                File.WriteAllText(file, html);
                return file;
            });
        }
    }
}
