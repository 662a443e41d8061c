/*
 * Maps the dangerous-downloads setting to browser.safebrowsing.downloads.enabled and passes true
 * to BoolSettingBase. In GetAllSettings its parent is anti-phishing, and it is in turn the parent
 * of the software warning.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxBlockDangerousDownloadsSetting : BoolSettingBase
    {
        public FirefoxBlockDangerousDownloadsSetting(IBrowser browser, ICytaLin log, ISetting parentSetting)
            : base(browser, parentSetting, log, SettingType.BlockDangerousDownloads,
                "browser.safebrowsing.downloads.enabled", true)
        {
        }
    }
}
