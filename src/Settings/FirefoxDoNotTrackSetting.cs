/*
 * Maps do-not-track to privacy.donottrackheader.enabled and passes false to BoolSettingBase; the
 * other bool settings here pass true. It has no parent.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxDoNotTrackSetting : BoolSettingBase
    {
        public FirefoxDoNotTrackSetting(FirefoxBrowser browser, ICytaLin log, ISetting parentSetting)
            : base(browser, parentSetting, log, SettingType.DoNotTrack,
                "privacy.donottrackheader.enabled", false)
        {
        }
    }
}
