/*
 * Gives each test a private Firefox setup: a temporary root holding the config and data trees, a
 * registry key for the install, and a profiles.ini that AddProfile rewrites. The class doubles as
 * the logger, collecting error messages in Errors and dropping debug ones. It also serves as the
 * app settings that supply CookieWhitelist. Tests run one at a time because they share the
 * process's environment variables and the current user's registry keys. Dispose removes both keys
 * and the root folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CytaLin.Commons.Interfaces;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Service;
using TorroVia.Firefox.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorroVia.Firefox.Tests
{
    /// <summary>
    /// Points the application data folders at a new temporary folder and registers Firefox 64 in the
    /// current user's registry; profiles are made by hand under it.
    /// </summary>
    public abstract class FirefoxTestBase : IDisposable, ICytaLin, IAppSettings
    {
        protected const string AppPathsKey = @"Software\Microsoft\Windows\CurrentVersion\App Paths\firefox.exe";
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own Guid-named folder.
        /// </summary>
        protected readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        protected readonly RecommendationService Recommendations = new RecommendationService();
        protected readonly List<string> Errors = new List<string>();
        private readonly List<string> _profileSections = new List<string>();

        protected FirefoxTestBase()
        {
            // Setting these variables makes the browser look for profiles under Root instead of
            // the real user folders.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Directory.CreateDirectory(ProfilesFolder);
            // The version is part of the key name. The key is closed at once because only its
            // existence is used.
            Registry.CurrentUser.CreateSubKey(@"Software\Mozilla\Mozilla Firefox\64.0 (x64 en-US)").Close();
        }

        /// <summary>
        /// Null until a test sets it; CleaningTests sets it through CleanAndCheck.
        /// </summary>
        public IEnumerable<string> CookieWhitelist { get; set; }

        protected string ProfilesFolder => Path.Combine(Root, "config", "Mozilla", "Firefox", "Profiles");

        /// <summary>
        /// Passing this as appSettings gives the browser the whitelist; the default null gives it
        /// none.
        /// </summary>
        protected FirefoxBrowser NewBrowser(IAppSettings appSettings = null) => new FirefoxBrowser(this, Recommendations, appSettings);

        /// <summary>
        /// Adds the profile to profiles.ini and gives its folder a prefs.js where prefs isn't null.
        /// </summary>
        protected string AddProfile(string folder, string prefs = "", bool isDefault = false)
        {
            var path = Path.Combine(ProfilesFolder, folder);
            Directory.CreateDirectory(path);
            if (prefs != null) File.WriteAllText(Path.Combine(path, "prefs.js"), prefs);
            // Sections are numbered by position, so the second call writes [Profile1] with
            // Path=Profiles/<folder>.
            _profileSections.Add($"[Profile{_profileSections.Count}]\nName={folder}\nIsRelative=1\nPath=Profiles/{folder}\nDefault={(isDefault ? 1 : 0)}\n");
            // The whole profiles.ini, in the parent of ProfilesFolder, is rewritten each time and
            // lists every profile added so far.
            File.WriteAllText(Path.Combine(ProfilesFolder, "..", "profiles.ini"), "[General]\nStartWithLastProfile=1\n" + string.Concat(_profileSections));
            return path;
        }

        /// <summary>
        /// Values go in verbatim, so strings need their own quotes: Pref("a", "\"x\"") gives
        /// user_pref("a", "x");.
        /// </summary>
        protected static string Pref(string name, object value) => $"user_pref(\"{name}\", {value});\n";

        protected static object Sql(string database, string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + database))
            using (var command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                // Used both for setup scripts and for COUNT queries, whose single value is
                // returned here.
                return command.ExecuteScalar();
            }
        }

        public void Debug(string message, Exception exception = null)
        {
        }

        public void Error(string message, Exception exception = null) => Errors.Add(message);

        public void Dispose()
        {
            // Passing false keeps cleanup from throwing when a test has already deleted the key,
            // as DetectsFirefoxFromRegistryAndProfiles does.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Mozilla", false);
            Registry.CurrentUser.DeleteSubKeyTree(AppPathsKey, false);
            Directory.Delete(Root, true);
        }
    }
}
