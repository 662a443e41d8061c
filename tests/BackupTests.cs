/*
 * Checks that each backup strategy copies one profile file into its own folder and then puts it
 * back. The test assumes strategy i handles names[i], in the order of the array. The last
 * strategy, for extensions.json, also carries the extensions folder.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace TorroVia.Firefox.Tests
{
    public class BackupTests : FirefoxTestBase
    {
        [Fact]
        public void EachStrategyBacksUpAndRestoresItsFiles()
        {
            var path = AddProfile("a.default", Pref("a", 1));
            var names = new[] { "places.sqlite", "cert9.db", "cookies.sqlite", "formhistory.sqlite", "prefs.js", "extensions.json" };
            // prefs.js already holds Pref("a", 1) from AddProfile and cert9.db is left out on
            // purpose, so each remaining file's content is its own name.
            foreach (var name in names.Where(n => n != "cert9.db" && n != "prefs.js")) File.WriteAllText(Path.Combine(path, name), name);
            Directory.CreateDirectory(Path.Combine(path, "extensions", "sub"));
            File.WriteAllText(Path.Combine(path, "extensions", "sub", "addon.xpi"), "xpi");
            var browser = NewBrowser();
            var profile = browser.GetProfiles().Single();
            var strategies = browser.GetBackupStrategies();
            var backupFolders = names.Select((name, index) => Path.Combine(Root, "backup" + index)).ToList();

            for (var i = 0; i < names.Length; i++)
            {
                Assert.True(strategies[i].Backup(profile, backupFolders[i]));
                // A backup copy exists exactly when the source does, so the missing cert9.db backs
                // up as nothing rather than failing.
                Assert.Equal(File.Exists(Path.Combine(path, names[i])), File.Exists(Path.Combine(backupFolders[i], names[i])));
            }

            // The two entries are extensions.json and the extensions folder with its nested
            // add-on.
            Assert.Equal(2, Directory.GetFileSystemEntries(backupFolders[5]).Length);
            // Overwriting with "changed", and then deleting the extensions folder, means the
            // checks below pass only if Restore wrote the backed-up contents back.
            foreach (var name in names.Where(n => n != "cert9.db")) File.WriteAllText(Path.Combine(path, name), "changed");
            Directory.Delete(Path.Combine(path, "extensions"), true);

            for (var i = 0; i < names.Length; i++) Assert.True(strategies[i].Restore(profile, backupFolders[i]));

            Assert.Equal(Pref("a", 1), File.ReadAllText(Path.Combine(path, "prefs.js")));
            Assert.All(names.Where(n => n != "cert9.db" && n != "prefs.js"), name => Assert.Equal(name, File.ReadAllText(Path.Combine(path, name))));
            Assert.Equal("xpi", File.ReadAllText(Path.Combine(path, "extensions", "sub", "addon.xpi")));
            // Restoring from a backup with no cert9.db leaves the file absent.
            Assert.False(File.Exists(Path.Combine(path, "cert9.db")));
        }
    }
}
