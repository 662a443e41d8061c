/*
 * Treats anti-phishing as on only when both the base class's phishing pref and
 * browser.safebrowsing.malware.enabled across all profiles are true. When the all-profile helper
 * returns no malware value, the result is the negation of GetRecommendation(false). Writing sets
 * both prefs. Because & is used instead of &&, the malware write runs even when the base write
 * fails, and the result is true only if both writes succeed.
 */
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;
using TorroVia.Core.Helper;
using TorroVia.Core.Enums;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxAntiPhishingSetting : BoolSettingBase
    {
        public FirefoxAntiPhishingSetting(IBrowser browser, ICytaLin log, ISetting parentSetting)
            : base(browser, parentSetting, log, SettingType.AntiPhishing,
                "browser.safebrowsing.phishing.enabled", true)
        {
        }

        protected override bool ReadCurrentValue()
        {
            var malware = IsBlockMalwareEnabled();

            //Setting can not be found. return contrary setting value.
            if (!malware.HasValue)
            {
                return !GetRecommendation(false);
            }

            //Setting can be found, return setting value
            return malware.Value && base.ReadCurrentValue();
        }

        protected override bool WriteNewValue(bool newValue)
        {
            return base.WriteNewValue(newValue) &
                   ProfileSettingHelper.WriteBoolSettingToAllProfileSettingFiles(_browser,
                                    "browser.safebrowsing.malware.enabled", newValue);
        }

        private bool? IsBlockMalwareEnabled()
        {
            return ProfileSettingHelper.GetBoolSettingValueFromAllProfileSettingFiles(_browser,
                     "browser.safebrowsing.malware.enabled", true);
        }
    }
}
