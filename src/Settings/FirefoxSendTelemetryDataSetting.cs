/*
 * Binds the SendTelemetryData setting type to the Firefox preference
 * datareporting.healthreport.uploadEnabled through BoolSettingBase, with false as its final
 * argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxSendTelemetryDataSetting : BoolSettingBase
    {
        public FirefoxSendTelemetryDataSetting(IBrowser browser, ICytaLin log, ISetting parentSetting) :
            base(browser, parentSetting, log, SettingType.SendTelemetryData,
                "datareporting.healthreport.uploadEnabled", false)
        {
        }
    }
}
