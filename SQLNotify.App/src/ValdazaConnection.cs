namespace SQLNotify.App
{
    public class ValdazaConnection
    {
        public string Server { get; set; }

        public int Port { get; set; }

        public string Database { get; set; }

        /// <summary>
        /// Built as Postgresql.FileBrowser builds its own from the same configure.ini entry.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return $"Server={Server};Port={Port};User id=varicouser;Password=DB_PASSWORD_PLACEHOLDER;Database={Database}";
            }
        }
    }
}
