/*
 * Binds the ReferrerHeader setting type to the Firefox preference network.http.sendRefererHeader
 * through IntSettingBase, passing the integers 0, 2 and 0 as given.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxReferrerHeaderSetting : IntSettingBase
    {
        public FirefoxReferrerHeaderSetting(IBrowser browser, ICytaLin log, ISetting parentSetting) :
            base(browser, parentSetting, log, SettingType.ReferrerHeader,
                "network.http.sendRefererHeader", 0, 2, 0)
        {
        }
    }
}
