/*
 * Maps tracking-protection cryptomining to privacy.trackingprotection.cryptomining.enabled and
 * passes true to BoolSettingBase. GetAllSettings gives it the tracking protection setting as its
 * parent, and that parent is refreshed first.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxTrackingProtectionCryptominingSetting : BoolSettingBase
    {
        public FirefoxTrackingProtectionCryptominingSetting(IBrowser browser, ICytaLin log, ISetting parentSetting) :
            base(browser, parentSetting, log, SettingType.TrackingProtectionCryptomining,
                "privacy.trackingprotection.cryptomining.enabled", true)
        {
        }
    }
}
