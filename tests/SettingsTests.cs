/*
 * Checks the full set of browser settings across two profiles: each value read from prefs.js, the
 * recommended value and the IsEnabled flag. Each setting is then flipped and reread through a new
 * browser. Further tests cover AntiPhishing and a RecommendationService override.
 */
using System.IO;
using System.Linq;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using Xunit;

namespace TorroVia.Firefox.Tests
{
    public class SettingsTests : FirefoxTestBase
    {
        /// <summary>
        /// Builds a new browser on each call, so the value is reread from the files.
        /// </summary>
        private ISetting Get(SettingType type) => NewBrowser().GetAllSettings().Single(s => s.SettingType == type);

        [Fact]
        public void ReadsAndWritesEverySettingInEveryProfile()
        {
            var prefsA = Path.Combine(AddProfile("a.default", Pref("signon.rememberSignons", "false")), "prefs.js");
            var prefsB = Path.Combine(AddProfile("b.default", Pref("network.http.sendRefererHeader", 2)), "prefs.js");

            var settings = NewBrowser().GetAllSettings().ToList();
            Assert.Equal(15, settings.Select(s => s.SettingType).Distinct().Count());
            // Every other setting matches its recommended value here. SavePasswords and
            // ReferrerHeader are left out because prefsA and prefsB set them.
            Assert.All(settings.Where(s => s.SettingType != SettingType.SavePasswords && s.SettingType != SettingType.ReferrerHeader),
                s => Assert.Equal(s.RecommendedValue, s.Value));
            Assert.False(Get(SettingType.SavePasswords).Value);
            // Autofill reports IsEnabled false at the start and true once every setting has been
            // flipped.
            Assert.False(Get(SettingType.Autofill).IsEnabled);
            Assert.False(Get(SettingType.ReferrerHeader).Value);

            foreach (var setting in settings)
            {
                var newValue = !setting.Value;
                // Each SetValue must succeed, and the new value must show both on the same object
                // and on a freshly read one.
                Assert.True(setting.SetValue(newValue));
                Assert.Equal(newValue, setting.Value);
                Assert.Equal(newValue, Get(setting.SettingType).Value);
            }

            Assert.True(Get(SettingType.SavePasswords).Value);
            Assert.True(Get(SettingType.Autofill).IsEnabled);
            Assert.True(Get(SettingType.ReferrerHeader).Value);
            Assert.False(Get(SettingType.TrackingProtection).Value);
            // After the flips, TrackingProtection reads false and TrackingProtectionFingerprint
            // reports IsEnabled false.
            Assert.False(Get(SettingType.TrackingProtectionFingerprint).IsEnabled);
            foreach (var prefs in new[] { prefsA, prefsB })
            {
                var content = File.ReadAllText(prefs);
                // Flipping wrote these preferences into both files, including the referrer value
                // in a.default, which had none before.
                Assert.Contains(Pref("browser.safebrowsing.malware.enabled", "false"), content);
                Assert.Contains(Pref("browser.safebrowsing.phishing.enabled", "false"), content);
                Assert.Contains(Pref("network.cookie.cookieBehavior", 0), content);
                Assert.Contains(Pref("network.http.sendRefererHeader", 2), content);
            }
        }

        [Fact]
        public void AntiPhishingNeedsBothPreferences()
        {
            // With no profile at all, the value is false.
            Assert.False(Get(SettingType.AntiPhishing).Value);

            // With the malware preference false, AntiPhishing reads false; after SetValue(true)
            // the same object reads true.
            AddProfile("a.default", Pref("browser.safebrowsing.malware.enabled", "false"));
            var antiPhishing = Get(SettingType.AntiPhishing);
            Assert.False(antiPhishing.Value);
            Assert.True(antiPhishing.SetValue(true));
            Assert.True(antiPhishing.Value);
            Assert.True(antiPhishing.SetValue(false));
            Assert.False(Get(SettingType.AntiPhishing).Value);
        }

        [Fact]
        public void RecommendationServiceReplacesTheRecommendedValue()
        {
            AddProfile("a.default", Pref("privacy.donottrackheader.enabled", "false"));
            // Without an override, the recommendation is false.
            Assert.False(Get(SettingType.DoNotTrack).RecommendedValue);

            Recommendations.SetRecommendation(SettingType.DoNotTrack, true);
            Assert.True(Get(SettingType.DoNotTrack).RecommendedValue);
            // The override changes only RecommendedValue; Value still comes from prefs.js.
            Assert.False(Get(SettingType.DoNotTrack).Value);
        }
    }
}
