/*
 * Checks add-on lookups in extensions.json and the listing of cookie hosts, both per profile and
 * across the whole browser. One profile in each test has neither file.
 */
using System.IO;
using System.Linq;
using TorroVia.Core.Interfaces;
using Xunit;

namespace TorroVia.Firefox.Tests
{
    public class ExtensionAndCookieTests : FirefoxTestBase
    {
        /// <summary>
        /// Writes two add-ons: other@x, always active, and addon@x, with the given active flag.
        /// </summary>
        private string AddProfileWithAddon(string folder, bool active)
        {
            var path = AddProfile(folder);
            File.WriteAllText(Path.Combine(path, "extensions.json"),
                $"{{\"addons\":[{{\"id\":\"other@x\",\"active\":true,\"installDate\":1}},{{\"id\":\"addon@x\",\"active\":{active.ToString().ToLower()},\"installDate\":1546300800000}}]}}");
            return path;
        }

        [Fact]
        public void ChecksExtensionsOfOneOrEveryProfile()
        {
            AddProfileWithAddon("a.default", true);
            AddProfileWithAddon("b.default", false);
            AddProfile("c.default");
            var browser = (IBrowserExtensionInfoProvider)NewBrowser();
            // Profiles are cast to IExtensionInfoProvider and come back in profiles.ini order.
            var profiles = NewBrowser().GetProfiles().Cast<IExtensionInfoProvider>().ToList();

            Assert.True(profiles[0].IsExtensionActive("addon@x"));
            Assert.False(profiles[1].IsExtensionActive("addon@x"));
            // An inactive add-on still counts as installed.
            Assert.True(profiles[1].IsExtensionInstalled("addon@x"));
            Assert.False(profiles[1].IsExtensionInstalled("unknown@x"));
            Assert.False(profiles[2].IsExtensionInstalled("addon@x"));

            // addon@x is active in a.default, inactive in b.default and absent from c.default.
            // With false as the second argument the answer is true; with true it is false.
            Assert.True(browser.IsExtensionInstalled("addon@x", false));
            Assert.False(browser.IsExtensionInstalled("addon@x", true));
            Assert.True(browser.IsExtensionActive("addon@x", false));
            Assert.False(browser.IsExtensionActive("unknown@x", false));
        }

        [Fact]
        public void ListsCookieHostsOfProfilesAndBrowser()
        {
            var a = AddProfile("a.default");
            var b = AddProfile("b.default");
            AddProfile("c.default");
            Sql(Path.Combine(a, "cookies.sqlite"), "CREATE TABLE moz_cookies (id INTEGER, host TEXT); INSERT INTO moz_cookies VALUES (1, 'a.com'), (2, 'a.com'), (3, 'b.com')");
            Sql(Path.Combine(b, "cookies.sqlite"), "CREATE TABLE moz_cookies (id INTEGER, host TEXT); INSERT INTO moz_cookies VALUES (1, 'b.com'), (2, 'c.com')");
            var browser = NewBrowser();

            // a.com appears twice in a.default but is listed once.
            Assert.Equal(new[] { "a.com", "b.com" }, browser.GetProfiles().First().CookieProvider.GetCookieHosts().OrderBy(h => h));
            // The browser-wide list merges both profiles and lists b.com once, although both
            // profiles have it.
            Assert.Equal(new[] { "a.com", "b.com", "c.com" }, browser.CookieProvider.GetCookieHosts().OrderBy(h => h));
            Assert.Empty(browser.GetProfiles().Last().CookieProvider.GetCookieHosts());
            // Asking c.default for cookies does not create its database.
            Assert.False(File.Exists(Path.Combine(ProfilesFolder, "c.default", "cookies.sqlite")));
        }
    }
}
