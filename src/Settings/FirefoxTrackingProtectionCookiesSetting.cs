/*
 * Maps the tracking-cookies setting to the integer pref network.cookie.cookieBehavior through
 * IntSettingBase, passing 1, 1 and 0 unchanged. In GetAllSettings its parent is the tracking
 * protection setting.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxTrackingProtectionCookiesSetting : IntSettingBase
    {
        public FirefoxTrackingProtectionCookiesSetting(IBrowser browser, ICytaLin log, ISetting parentSetting) :
            base(browser, parentSetting, log, SettingType.TrackingProtectionTrackingCookies,
                "network.cookie.cookieBehavior", 1, 1, 0)
        {
        }
    }
}
