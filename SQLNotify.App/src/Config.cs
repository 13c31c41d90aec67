/*
 * Builds database connection settings from the main entry of the connections section in
 * configure.ini, rereading the file on every read of DatabaseConnection. The server, optional port
 * and database suffix are taken from that entry, and the suffix is prefixed with valdaza_o_. Any
 * failure while reading or parsing is rethrown as a general Exception whose message carries the
 * original error.
 */
using IniParser;
using System;
using System.Linq;

namespace SQLNotify.App
{
    public class Config : IConfig
    {
        private readonly FileIniDataParser _parser;

        public Config()
        {
            _parser = new FileIniDataParser();
        }

        public ValdazaConnection DatabaseConnection
        {
            get
            {
                return GetObspConnection();
            }
        }

        private ValdazaConnection GetObspConnection()
        {
            ValdazaConnection connection = new ValdazaConnection();
            try
            {
                FileIniDataParser ini = new FileIniDataParser();
                // Uses the text after the first '#' of the main entry, split on ':'. "x#srv:abc"
                // gives server srv, port 5432 and database valdaza_o_abc; "x#srv:5433:abc" sets
                // port 5433.
                var data = ini.ReadFile("configure.ini")["connections"]["main"].Split('#')[1].Split(':');

                // Any other number of parts leaves the connection as newly constructed.
                switch (data.Count())
                {
                    // 2 - [0] - server  \\  [1] - database suffix
                    case 2:
                        connection.Server = data[0];
                        connection.Database = "valdaza_o_" + data[1];
                        connection.Port = 5432;
                        break;

                    // 3 - [0] - server | [1] - port |  [2] - database suffix
                    case 3:
                        connection.Server = data[0];
                        // A non-numeric port throws here and is wrapped by the catch below.
                        connection.Port = Int32.Parse(data[1]);
                        connection.Database = "valdaza_o_" + data[2];
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Wystąpił problem podczas próby odczytania parametrów konfiguracyjnych bazy danych [" + ex.Message + "]");
            }

            return connection;
        }
    }
}
