/*
 * Binds the WarnAboutSoftware setting type to the Firefox preference
 * browser.safebrowsing.downloads.remote.block_potentially_unwanted through BoolSettingBase, with
 * true as its final argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxWarnAboutSoftwareSetting : BoolSettingBase
    {
        public FirefoxWarnAboutSoftwareSetting(IBrowser browser, ICytaLin log, ISetting parentSetting) :
            base(browser, parentSetting, log, SettingType.WarnAboutSoftware,
                "browser.safebrowsing.downloads.remote.block_potentially_unwanted", true)
        {
        }
    }
}
