/*
 * Checks FirefoxBrowser against the fake install set up by FirefoxTestBase. It covers detection
 * and version from registry keys, which profiles in profiles.ini are listed, user agent and sync
 * preferences written to each profile's prefs.js, and launching and closing the browser process. A
 * fresh NewBrowser call is used wherever a result must come from what was written to disk.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using TorroVia.Core.Enums;
using Xunit;

namespace TorroVia.Firefox.Tests
{
    public class BrowserTests : FirefoxTestBase
    {
        [Fact]
        public void DetectsFirefoxFromRegistryAndProfiles()
        {
            AddProfile("a.default");
            var browser = NewBrowser();

            Assert.True(browser.IsInstalled());
            // The expected version keeps the space that follows "64.0" in the key name created by
            // the base class.
            Assert.Equal("64.0 ", browser.GetVersion());
            Assert.Equal(BrowserType.Firefox, browser.GetBrowserType());
            Assert.StartsWith("https://", browser.BrowserDownloadUrl);

            Registry.CurrentUser.CreateSubKey(@"Software\Mozilla\Mozilla Firefox\120.0.1 (x64 en-US)").Close();
            // With both the 64.0 and 120.0.1 keys present, 120.0.1 is the version reported.
            Assert.Equal("120.0.1", NewBrowser().GetVersion());

            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Mozilla");
            // The profile folders still exist here, so detection rests on the registry key alone.
            Assert.False(NewBrowser().IsInstalled());
        }

        [Fact]
        public void ListsValidProfilesOnly()
        {
            AddProfile("a.default", isDefault: true);
            AddProfile("b.work");
            // c.noprefs has no prefs.js and nodot has no dot in its folder name; neither is listed
            // below.
            AddProfile("c.noprefs", prefs: null);
            AddProfile("nodot");

            var profiles = NewBrowser().GetProfiles().ToList();

            Assert.Equal(new[] { "a.default", "b.work" }, profiles.Select(p => p.Name));
            Assert.Equal(new[] { true, false }, profiles.Select(p => p.IsDefault));
            Assert.All(profiles, p => Assert.True(p.IsRelative));
            // FullPath is relative to the profiles.ini folder, so it is resolved before comparing.
            Assert.Equal(Path.Combine(ProfilesFolder, "b.work"), Path.GetFullPath(profiles[1].FullPath));
        }

        [Fact]
        public void AnonymizesUserAgentInEveryProfile()
        {
            var prefsA = Path.Combine(AddProfile("a.default", Pref("a", 1)), "prefs.js");
            AddProfile("b.default");
            var browser = NewBrowser();

            Assert.False(browser.IsUserAgentAnonymized());
            Assert.True(browser.SetUserAgentAnonymized(true));
            Assert.True(NewBrowser().IsUserAgentAnonymized());
            // The override string takes its Firefox version from the registry key, trailing space
            // included.
            Assert.Contains("user_pref(\"general.useragent.override\", \"Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:64.0) Gecko/20100101 Firefox/64.0 ",
                File.ReadAllText(prefsA));

            Assert.True(browser.SetUserAgentAnonymized(false));
            Assert.False(NewBrowser().IsUserAgentAnonymized());
            // Turning anonymization off leaves prefs.js exactly as it was before.
            Assert.Equal(Pref("a", 1), File.ReadAllText(prefsA));
        }

        [Fact]
        public void DisablesPreferencesSync()
        {
            AddProfile("a.default");
            // Only b.default has a sync user name, and that alone makes sync count as enabled.
            AddProfile("b.default", Pref("services.sync.username", "\"me@example.com\""));
            var browser = NewBrowser();

            Assert.True(browser.IsPreferencesSyncEnabled());
            Assert.True(browser.DisablePreferencesSync());
            Assert.False(NewBrowser().IsPreferencesSyncEnabled());
            // Disabling writes the engine preference even into a.default, which had no sync
            // account.
            Assert.Contains(Pref("services.sync.engine.prefs", "false"), File.ReadAllText(Path.Combine(ProfilesFolder, "a.default", "prefs.js")));
        }

        [Fact]
        public void LaunchesDetectsAndClosesTheBrowser()
        {
            var browser = NewBrowser();
            // No App Paths key exists yet, so launching logs exactly one error and starts nothing.
            browser.LaunchBrowser();
            Assert.Single(Errors);
            Assert.False(browser.IsActive());

            // App Paths now points at a firefox folder in the test output directory.
            Registry.CurrentUser.CreateSubKey(AppPathsKey).SetValue("Path", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "firefox"));
            browser.LaunchBrowser("-private");
            var watch = Stopwatch.StartNew();
            while (!browser.IsActive() && watch.ElapsedMilliseconds < 5000) Thread.Sleep(50);
            Assert.True(browser.IsActive(), string.Join("; ", Errors));

            browser.CloseBrowser();
            Assert.False(browser.IsActive());
            // The error count is still one, so closing logged nothing new.
            Assert.Single(Errors);
        }
    }
}
