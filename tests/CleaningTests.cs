/*
 * Checks the eight cleaning strategies against two profiles filled with small SQLite tables, files
 * and cache folders. A third profile holds only prefs.js. Each CleanAndCheck call asserts that the
 * target data is present, then runs the strategy at the given index with a browser that reads the
 * cookie whitelist from this class. It then asserts the data is gone from both profiles while the
 * listed neighbouring data remains. Strategy 2 runs before 0 because 0 clears the history visits
 * that 2's first check needs.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace TorroVia.Firefox.Tests
{
    public class CleaningTests : FirefoxTestBase
    {
        private readonly string[] _profiles;

        public CleaningTests()
        {
            _profiles = new[] { "a.default", "b.default" }.Select(folder => AddProfile(folder)).ToArray();
            foreach (var profile in _profiles)
            {
                Sql(Path.Combine(profile, "places.sqlite"),
                    "CREATE TABLE moz_places (id INTEGER, url TEXT); INSERT INTO moz_places VALUES (1, 'bookmarked'), (2, 'visited');" +
                    "CREATE TABLE moz_historyvisits (id INTEGER, place_id INTEGER, visit_type INTEGER); INSERT INTO moz_historyvisits VALUES (1, 1, 1), (2, 2, 7);" +
                    "CREATE TABLE moz_bookmarks (id INTEGER, fk INTEGER); INSERT INTO moz_bookmarks VALUES (1, NULL), (2, 1);" +
                    "CREATE TABLE moz_anno_attributes (id INTEGER, name TEXT); INSERT INTO moz_anno_attributes VALUES (1, 'downloads/destinationFileURI'), (2, 'other');" +
                    "CREATE TABLE moz_annos (id INTEGER, place_id INTEGER, anno_attribute_id INTEGER); INSERT INTO moz_annos VALUES (1, 2, 1), (2, 1, 2);");
                // keep.com matches the whitelist set in CleanAndCheck; drop.com does not.
                Sql(Path.Combine(profile, "cookies.sqlite"), "CREATE TABLE moz_cookies (host TEXT); INSERT INTO moz_cookies VALUES ('keep.com'), ('drop.com')");
                Sql(Path.Combine(profile, "formhistory.sqlite"), "CREATE TABLE moz_formhistory (id INTEGER); INSERT INTO moz_formhistory VALUES (1)");
                File.WriteAllText(Path.Combine(profile, "webappsstore.sqlite"), "");
                File.WriteAllText(Path.Combine(profile, "logins.json"), "{}");
                // Cache folders live under the data tree, not beside prefs.js under the config
                // tree.
                Directory.CreateDirectory(Path.Combine(LocalFolder(profile), "cache2", "entries"));
                Directory.CreateDirectory(Path.Combine(LocalFolder(profile), "OfflineCache"));
            }

            AddProfile("c.default");
        }

        /// <summary>
        /// Maps a profile to the folder of the same name under the data tree, e.g. a.default to
        /// Root/data/Mozilla/Firefox/Profiles/a.default.
        /// </summary>
        private string LocalFolder(string profile) => Path.Combine(Root, "data", "Mozilla", "Firefox", "Profiles", Path.GetFileName(profile));

        private void CleanAndCheck(int strategy, Func<string, bool> isClean, Func<string, bool> keepsTheRest)
        {
            // The whitelist must be set before NewBrowser(this) reads it.
            CookieWhitelist = new[] { "keep.com" };
            Assert.All(_profiles, profile => Assert.False(isClean(profile)));
            Assert.True(NewBrowser(this).GetCleaningStrategies()[strategy].Clean());
            Assert.All(_profiles, profile => Assert.True(isClean(profile) && keepsTheRest(profile)));
        }

        /// <summary>
        /// SQLite returns COUNT(*) as a 64-bit integer, hence the cast to long.
        /// </summary>
        private static long Count(string profile, string database, string query) => (long)Sql(Path.Combine(profile, database), "SELECT COUNT(*) FROM " + query);

        [Fact]
        public void EachStrategyCleansItsDataInEveryProfile()
        {
            // Visit 2 has visit_type 7, and annotation 1 uses the downloads/destinationFileURI
            // attribute. Removing both leaves one visit and one annotation, so 1 + 1 = 2.
            CleanAndCheck(2, p => Count(p, "places.sqlite", "moz_historyvisits WHERE visit_type = 7") + Count(p, "places.sqlite", "moz_annos WHERE id = 1") == 0,
                p => Count(p, "places.sqlite", "moz_historyvisits") + Count(p, "places.sqlite", "moz_annos") == 2);
            // Place 2 has no bookmark and is removed along with all visits. Place 1 stays because
            // moz_bookmarks row 2 points at it.
            CleanAndCheck(0, p => Count(p, "places.sqlite", "moz_historyvisits") + Count(p, "places.sqlite", "moz_places WHERE id = 2") == 0,
                p => Count(p, "places.sqlite", "moz_places WHERE id = 1") == 1);
            CleanAndCheck(1, p => !Directory.Exists(Path.Combine(LocalFolder(p), "cache2")), p => Directory.Exists(Path.Combine(LocalFolder(p), "OfflineCache")));
            CleanAndCheck(3, p => !File.Exists(Path.Combine(p, "webappsstore.sqlite")), p => File.Exists(Path.Combine(p, "logins.json")));
            CleanAndCheck(4, p => Count(p, "cookies.sqlite", "moz_cookies WHERE host = 'drop.com'") == 0, p => Count(p, "cookies.sqlite", "moz_cookies") == 1);
            CleanAndCheck(5, p => !File.Exists(Path.Combine(p, "logins.json")), p => File.Exists(Path.Combine(p, "prefs.js")));
            CleanAndCheck(6, p => Count(p, "formhistory.sqlite", "moz_formhistory") == 0, p => Count(p, "cookies.sqlite", "moz_cookies") == 1);
            CleanAndCheck(7, p => !Directory.Exists(Path.Combine(LocalFolder(p), "OfflineCache")), p => true);

            // NewBrowser() without app settings has no whitelist, so keep.com is removed too.
            Assert.True(NewBrowser().GetCleaningStrategies()[4].Clean());
            Assert.All(_profiles, p => Assert.Equal(0, Count(p, "cookies.sqlite", "moz_cookies")));
            // Cleaning c.default, which lacks every target, creates no files there, and no run
            // logs an error.
            Assert.Equal(new[] { "prefs.js" }, Directory.GetFileSystemEntries(Path.Combine(ProfilesFolder, "c.default")).Select(Path.GetFileName));
            Assert.Empty(Errors);
        }
    }
}
