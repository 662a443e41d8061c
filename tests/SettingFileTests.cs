/*
 * Checks FirefoxSettingFile and FirefoxPreferencesHelper on prefs.js text. It covers typed reads
 * with fallbacks, in-place rewrites that keep line order, appends for new names, removals, pattern
 * lookups and deletions, and escaping of quotes and backslashes. It also covers reads that fall
 * back when a value has the wrong type or the file is missing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorroVia.Core.Helper;
using TorroVia.Firefox.Models;
using Xunit;

namespace TorroVia.Firefox.Tests
{
    public class SettingFileTests : FirefoxTestBase
    {
        [Fact]
        public void ReadsAndChangesPrefsJs()
        {
            var prefs = Path.Combine(AddProfile("a.default", Pref("a.bool", "true") + Pref("a.int", 3) + Pref("a.string", "\"x\"") + Pref("b.other", 1)), "prefs.js");
            var file = (FirefoxSettingFile)NewBrowser().GetAllSettingFiles().Single();

            Assert.True(file.ReadBoolSetting("a.bool", false));
            Assert.Equal(3, file.ReadIntSetting("a.int", 0));
            Assert.Equal("x", file.ReadStringSetting("a.string", null));
            Assert.Equal(7, file.ReadIntSetting("missing", 7));

            Assert.True(file.WriteBoolSetting("a.bool", false));
            Assert.True(file.WriteIntSetting("c.int", 5));
            Assert.True(file.WriteStringSetting("a.string", "y z"));
            Assert.True(file.RemoveSetting("b.other"));
            // Changed preferences keep their place, b.other is gone, and the new c.int is appended
            // at the end.
            Assert.Equal(Pref("a.bool", "false") + Pref("a.int", 3) + Pref("a.string", "\"y z\"") + Pref("c.int", 5), File.ReadAllText(prefs));

            // The patterns are matched against preference names, since the lines themselves begin
            // with user_pref. Results come back without the trailing newline.
            Assert.Equal(new[] { Pref("a.bool", "false").Trim(), Pref("a.int", 3).Trim() }, file.GetFirefoxSettingStringsByPattern("^a\\.(bool|int)"));
            // Removes both a.int and c.int, as the content check below shows.
            Assert.True(file.DeleteSettingsStringByPattern("\\.int$"));
            Assert.True(file.InsertSettingsString(new List<string> { Pref("d", 1).Trim() }));
            // A new instance reads the file from disk, which confirms the earlier changes were
            // written.
            var reread = new FirefoxSettingFile(prefs, this);
            Assert.Equal(Pref("a.bool", "false") + Pref("a.string", "\"y z\"") + Pref("d", 1), reread.Content);
            Assert.Equal(1, reread.ReadIntSetting("d", 0));
            Assert.True(reread.WriteStringSetting("e", "C:\\a \"b\""));
            // Each backslash and quote is escaped when written, and the read below undoes it.
            Assert.EndsWith(Pref("e", "\"C:\\\\a \\\"b\\\"\""), File.ReadAllText(prefs));
            Assert.Equal("C:\\a \"b\"", reread.ReadStringSetting("e", null));

            var missing = new FirefoxSettingFile(Path.Combine(Root, "missing.js"), this);
            Assert.False(missing.ContentLoaded);
            Assert.Equal("fallback", missing.ReadStringSetting("a.string", "fallback"));
        }

        [Fact]
        public void ValuesThatDoNotParseGiveTheFallback()
        {
            // The commented-out c line must be ignored, and ab must not be taken for a.b.
            var content = Pref("a", "\"text\"") + Pref("b", "12") + "// user_pref(\"c\", true);\n" + Pref("ab", "true");

            Assert.True(FirefoxPreferencesHelper.GetFirefoxBoolSettingValue(content, "a", true));
            Assert.Equal(-1, FirefoxPreferencesHelper.GetFirefoxIntSettingValue(content, "a", -1));
            Assert.Equal("none", FirefoxPreferencesHelper.GetFirefoxStringSettingValue(content, "b", "none"));
            Assert.False(FirefoxPreferencesHelper.GetFirefoxBoolSettingValue(content, "c", false));
            Assert.Equal(content.Replace("12", "13"), FirefoxPreferencesHelper.GetNewFirefoxSettingFileString(content, "b", 13));
            // a.b is appended even though ab exists, so the dot in a name is matched literally.
            Assert.Equal(content + Pref("a.b", 1), FirefoxPreferencesHelper.GetNewFirefoxSettingFileString(content, "a.b", 1));
        }
    }
}
