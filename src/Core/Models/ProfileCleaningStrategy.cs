/*
 * Base for cleaning steps that run once per browser profile and report success as a bool. Clean
 * hands each profile from the browser to the subclass's CleanProfile, which builds on DeleteFile,
 * DeleteFolder and ExecuteSql. Each of those helpers routes its work through TryClean, so an
 * exception is logged and becomes false instead of ending the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CytaLin.Commons.Interfaces;
using Mono.Data.Sqlite;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models
{
    // A missing file or database counts as clean and is not created.
    public abstract class ProfileCleaningStrategy : ICleaningStrategy
    {
        protected readonly IBrowser _browser;
        protected readonly ICytaLin _log;

        protected ProfileCleaningStrategy(IBrowser browser, ICytaLin log)
        {
            _browser = browser;
            _log = log;
        }

        public bool Clean()
        {
            // ToList runs CleanProfile on every profile before All looks at the results, so one
            // failing profile does not stop the rest from being cleaned. With no profiles, All
            // returns true.
            return _browser.GetProfiles().Select(CleanProfile).ToList().All(cleaned => cleaned);
        }

        protected abstract bool CleanProfile(IProfile profile);

        protected bool DeleteFile(string path)
        {
            return TryClean(path, () =>
            {
                if (File.Exists(path)) File.Delete(path);
            });
        }

        protected bool DeleteFolder(string path)
        {
            return TryClean(path, () =>
            {
                if (Directory.Exists(path)) Directory.Delete(path, true);
            });
        }

        protected bool ExecuteSql(IProfile profile, string databaseFileName, string sql,
            IDictionary<string, object> parameters = null)
        {
            var path = Path.Combine(profile.FullPath, databaseFileName);
            return TryClean(path, () =>
            {
                if (!File.Exists(path)) return;
                // GetFullPath turns a relative profile path into an absolute one for the
                // connection string.
                using (var connection = new SqliteConnection("Data Source=" + Path.GetFullPath(path)))
                using (var command = new SqliteCommand(sql, connection))
                {
                    // A null parameter dictionary is swapped for an empty one, so the statement
                    // runs with no bindings.
                    foreach (var parameter in parameters ?? new Dictionary<string, object>())
                    {
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                    }

                    connection.Open();
                    command.ExecuteNonQuery();
                }
            });
        }

        private bool TryClean(string path, Action clean)
        {
            try
            {
                clean();
                return true;
            }
            catch (Exception ex)
            {
                // The message carries the path and the concrete strategy's type name. With a null
                // logger, the failure shows only in the false result.
                _log?.Error($"Could not clean {path} ({GetType().Name})", ex);
                return false;
            }
        }
    }
}
