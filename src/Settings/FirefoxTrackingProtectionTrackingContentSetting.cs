/*
 * Binds the TrackingProtectionTrackingContent setting type to the Firefox preference
 * privacy.trackingprotection.socialtracking.enabled through BoolSettingBase, with true as its
 * final argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxTrackingProtectionTrackingContentSetting : BoolSettingBase
    {
        public FirefoxTrackingProtectionTrackingContentSetting(IBrowser browser, ICytaLin log, ISetting parentSetting) :
            base(browser, parentSetting, log, SettingType.TrackingProtectionTrackingContent,
                "privacy.trackingprotection.socialtracking.enabled", true)
        {
        }
    }
}
