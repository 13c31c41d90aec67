using Newtonsoft.Json;
using System.IO;

namespace SQLNotify.App
{
    /// <summary>
    /// Mail settings read from SQLNotify.App.json in the working folder.
    /// </summary>
    public class Settings
    {
        private const string SettingsPath = "SQLNotify.App.json";

        /// <summary>Sender address.</summary>
        public string Email { get; set; }

        /// <summary>SMTP host.</summary>
        public string Server { get; set; }

        public int Port { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        /// <summary>Handlebars template of every mail; the rendered report goes into {{{Content}}}.</summary>
        public string BaseTemplate { get; set; }

        /// <summary>Pause between two runs of the service, in seconds.</summary>
        public int Interval { get; set; }

        public static Settings Load()
        {
            return JsonConvert.DeserializeObject<Settings>(File.ReadAllText(SettingsPath));
        }
    }
}
