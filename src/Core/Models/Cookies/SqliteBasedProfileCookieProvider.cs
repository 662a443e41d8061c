/*
 * Lists the distinct values of a host column in one SQLite table, opening the database read-only.
 * A missing file or any failure yields an empty list, and the cause is logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CytaLin.Commons.Interfaces;
using Mono.Data.Sqlite;

namespace TorroVia.Core.Models.Cookies
{
    public class SqliteBasedProfileCookieProvider : ICookieInformationProvider
    {
        private readonly string _databasePath;
        private readonly string _tableName;
        private readonly ColumnNames _columnNames;
        private readonly ICytaLin _log;

        public SqliteBasedProfileCookieProvider(string databasePath, string tableName, ColumnNames columnNames, ICytaLin log)
        {
            _databasePath = databasePath;
            _tableName = tableName;
            _columnNames = columnNames;
            _log = log;
        }

        public IEnumerable<string> GetCookieHosts()
        {
            var hosts = new List<string>();
            // The file is checked up front so a missing database is logged through Debug rather
            // than Error.
            if (!File.Exists(_databasePath))
            {
                _log?.Debug($"Cookie database not found ({_databasePath})");
                return hosts;
            }

            try
            {
                // The path is made absolute for the connection string. The table and column names
                // are inserted into the query as text, since SQL parameters cannot stand for
                // identifiers.
                using (var connection = new SqliteConnection("Data Source=" + Path.GetFullPath(_databasePath) + ";Read Only=True"))
                using (var command = new SqliteCommand($"SELECT DISTINCT {_columnNames.Host} FROM {_tableName}", connection))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            hosts.Add(reader.GetString(0));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log?.Error($"Could not read cookie hosts ({_databasePath})", ex);
                // Clears any hosts read before the failure, so callers get all rows or none.
                hosts.Clear();
            }

            return hosts;
        }
    }
}
