/*
 * Binds the TrackingProtection setting type to the Firefox preference
 * privacy.trackingprotection.enabled through BoolSettingBase, with true as its final argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxTrackingProtectionSetting : BoolSettingBase
    {
        public FirefoxTrackingProtectionSetting(IBrowser browser, ICytaLin log, ISetting parentSetting) :
            base(browser, parentSetting, log, SettingType.TrackingProtection,
                "privacy.trackingprotection.enabled", true)
        {
        }
    }
}
