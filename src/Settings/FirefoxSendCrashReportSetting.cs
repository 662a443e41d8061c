/*
 * Binds the SendCrashReport setting type to the Firefox preference
 * browser.crashReports.unsubmittedCheck.autoSubmit2 through BoolSettingBase, with false as its
 * final argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Settings
{
    internal class FirefoxSendCrashReportSetting : BoolSettingBase
    {
        public FirefoxSendCrashReportSetting(IBrowser browser, ICytaLin log, ISetting parentSetting) :
            base(browser, parentSetting, log, SettingType.SendCrashReport,
                "browser.crashReports.unsubmittedCheck.autoSubmit2", false)
        {
        }
    }
}
