/*
 * Checks several rules each in isolation. These are how Config turns the connections entry of
 * configure.ini into server, port and database, the error for an entry without '#', the ToMD5
 * string extension, and the Select extension on NpgsqlConnection. Each test that needs
 * configuration uses its own WorkFolder, so the ini file it writes is the one Config reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Npgsql;
using SQLNotify.App.Extensions;
using Xunit;

namespace SQLNotify.App.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// The part after '#' is split on colons. With two parts the port defaults to 5432, and
        /// with three the middle part is the port. Either way the database name gets the fixed
        /// prefix.
        /// </summary>
        [Theory]
        [InlineData("main = x#dbhost:abc", "dbhost", 5432, "valdaza_o_abc")]
        [InlineData("main = x#dbhost:5433:abc", "dbhost", 5433, "valdaza_o_abc")]
        public void ConfigReadsTheTwoAndThreePartForms(string entry, string server, int port, string database)
        {
            using (var work = new WorkFolder())
            {
                File.WriteAllText(Path.Combine(work.Dir, "configure.ini"), "[connections]\n" + entry + "\n");
                var connection = new Config().DatabaseConnection;
                Assert.Equal(new object[] { server, port, database }, new object[] { connection.Server, connection.Port, connection.Database });
                Assert.Equal($"Server={server};Port={port};User id=varicouser;Password=DB_PASSWORD_PLACEHOLDER;Database={database}", connection.ConnectionString);
            }
        }

        [Fact]
        public void ConfigWithoutTheHashGivesItsOwnMessage()
        {
            using (var work = new WorkFolder())
            {
                File.WriteAllText(Path.Combine(work.Dir, "configure.ini"), "[connections]\nmain = dbhost:abc\n");
                // The error is a plain Exception whose message starts with fixed text followed by
                // an opening bracket.
                var ex = Assert.Throws<Exception>(() => new Config().DatabaseConnection);
                Assert.StartsWith("Wystąpił problem podczas próby odczytania parametrów konfiguracyjnych bazy danych [", ex.Message);
            }
        }

        [Fact]
        public void ToMD5IsLowercaseHexOfTheUtf8Text()
        {
            // The first value is the standard MD5 of "abc". The second shows that non-ASCII text
            // is hashed from its UTF-8 bytes.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".ToMD5());
            Assert.Equal("884c73f2b5319ab2bbda84aacb14ec68", "zażółć".ToMD5());
        }

        [Fact]
        public void SelectGivesEachRowAsColumnsByNameWithNullsAndClosesTheConnection()
        {
            using (new WorkFolder())
            using (var connection = new NpgsqlConnection(new Config().DatabaseConnection.ConnectionString))
            {
                // Select returns a task, and Result blocks until it completes. Each row is a
                // dictionary from column name to value, and a SQL null becomes a null entry rather
                // than a missing key.
                var rows = connection.Select<object>("select 1 as a, null::text as b, 'x' as c union all select 2, 'y', 'z' order by a").Result;

                Assert.Equal(new Dictionary<string, object> { ["a"] = 1, ["b"] = null, ["c"] = "x" }, (Dictionary<string, object>)rows[0]);
                Assert.Equal("y", ((Dictionary<string, object>)rows[1])["b"]);
                // Select leaves the connection closed once it has read the rows.
                Assert.Equal(System.Data.ConnectionState.Closed, connection.State);
            }
        }
    }
}
