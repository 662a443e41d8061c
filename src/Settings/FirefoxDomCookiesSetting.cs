/*
 * Maps the DOM storage setting to the dom.storage.enabled pref and passes true to BoolSettingBase.
 * GetAllSettings creates it without a parent.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxDomCookiesSetting : BoolSettingBase
    {
        public FirefoxDomCookiesSetting(FirefoxBrowser browser, ICytaLin log, ISetting parentSetting)
            : base(browser, parentSetting, log, SettingType.DomCookies,
                "dom.storage.enabled", true)
        {
        }
    }
}
