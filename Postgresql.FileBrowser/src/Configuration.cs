/*
 * Loads settings from Postgresql.FileBrowser.ini in the working directory and exposes them as
 * properties that are recomputed on every read. The connection string comes from a second ini file
 * whose folder is named in the first. The database name and the common connection string are both
 * derived from that connection string, so they depend on its Database part being last.
 * Constructing the object may delete the download directory when the storage flag parses as true.
 */
using System;
using System.IO;
using IniParser;
using IniParser.Model;

namespace Postgresql.FileBrowser
{
    internal class Configuration : FileIniDataParser
    {
        private readonly IniData _data;
        private const string configurePath = "Postgresql.FileBrowser.ini";

        private const string DownloadedFileDirDefault = "tmp";

        public Configuration()
        {
            if( !System.IO.File.Exists( configurePath ) )
            {
                throw new Exception( "Brak pliku konfiguracyjnego (Postgresql.FileBrowser.ini)" );
            }

            _data = ReadFile( configurePath );

            bool removeDir;

            // A missing or non-boolean flag fails TryParse and leaves the directory in place.
            if( bool.TryParse( RemoveDirBeforeSeasion, out removeDir ) )
            {
                if( removeDir )
                {
                    // GetDownloadedFileDir creates the directory before returning it, so the
                    // delete always finds it; afterwards it stays absent until the next
                    // DownloadedFileDir read recreates it.
                    Directory.Delete( GetDownloadedFileDir(), recursive: true );
                }
            }
        }

        private string GetConnectionString()
        {
            string path = _data[ "connection" ][ "valdaza_configure_path" ];
            // The first ini names only a folder; the file read is always configure.ini inside it.
            path = Path.Combine( path, "configure.ini" );

            FileIniDataParser parser = new FileIniDataParser();
            IniData data = parser.ReadFile( path );

            // The entry needs a '#' followed by three colon-separated parts, otherwise indexing
            // throws. For "x#host:5432:abc" this gives Database=valdaza_o_abc.
            string[] hostPortDatabase = data[ "connections" ][ "main" ].Split( '#' )[ 1 ].Split( ':' );

            return $"Server={hostPortDatabase[0]};Port={hostPortDatabase[1]};User id=varicouser;Password=DB_PASSWORD_PLACEHOLDER;Database=valdaza_o_{hostPortDatabase[ 2 ]}";
        }

        private string GetDownloadedFileDir()
        {
            string dir = _data[ "storage" ][ "downloaded_files_dir" ];

            if( dir == null )
            {
                dir = DownloadedFileDirDefault;
            }

            // Created on each call; a relative path such as the default tmp resolves against the
            // current directory.
            System.IO.Directory.CreateDirectory( dir );

            return Path.GetFullPath( dir );
        }

        public string ConnectionString
        {
            get { return GetConnectionString(); }
        }
        public string CommonConnectionString
        {
            get
            {
                var con = "";

                // For Server=h;Port=5432;...;Database=valdaza_o_abc this yields the same parts
                // with Database=valdaza_o__.
                foreach( string element in ConnectionString.Split( ';' ) )
                {
                    if( element.Split( '=' )[ 0 ].Trim() == "Database" )
                    {
                        con += $";Database={CommonDatabaseName}";
                    }
                    else
                    {
                        con += $";{element}";
                    }
                }

                // Every element was prefixed with ';', so the first character is always one and is
                // dropped.
                if( con[0] == ';' )
                {
                    con = con.Remove( 0, 1 );
                }

                return con;
            }
        }

        public string DatabaseName
        {
            get
            {

                string[] conElements = GetConnectionString().Trim().Split( ';' );

                // Relies on Database being the final part of the string built in
                // GetConnectionString; for ...;Database=valdaza_o_abc it returns valdaza_o_abc.
                return conElements[ conElements.Length - 1 ].Split( '=' )[ 1 ];
            }
        }

        public string CommonDatabaseName
        {
            get
            {
                // This takes the second underscore part: "valdaza_o_abc" gives "valdaza_o__".
                var suffix = DatabaseName.Split( '_' )[ 1 ];
                return $"valdaza_{suffix}__";
            }
        }

        public string DownloadedFileDir
        {
            get
            {
                return GetDownloadedFileDir();
            }
        }

        public string RemoveDirBeforeSeasion
        {
            get { return _data[ "storage" ][ "remove_files_start_seasion" ]; }
        }
    }

}
