/*
 * Applies one read or write to each profile setting file the browser returns and folds the
 * per-file results into one answer, as used by BoolSettingBase and IntSettingBase.
 */
using System;
using System.Linq;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Helper
{
    public static class ProfileSettingHelper
    {
        // Null where no profile setting file is loaded; a profile lacking the setting gives fallbackValue.
        public static bool? GetBoolSettingValueFromAllProfileSettingFiles(IBrowser browser, string settingName, bool fallbackValue)
        {
            return AllProfileSettingFilesMatch(browser, file => file.ReadBoolSetting(settingName, fallbackValue));
        }

        public static bool WriteBoolSettingToAllProfileSettingFiles(IBrowser browser, string settingName, bool value)
        {
            return WriteToAllProfileSettingFiles(browser, file => file.WriteBoolSetting(settingName, value));
        }

        public static bool? AllProfileSettingFilesMatch(IBrowser browser, Func<ISettingFile, bool> check)
        {
            var files = browser.GetAllProfileSettingFiles().ToList();
            // The list is built first so an empty set gives null instead of All's true. All then
            // stops at the first file whose check fails.
            return files.Count == 0 ? (bool?)null : files.All(check);
        }

        // Every file is tried; false where there is none.
        public static bool WriteToAllProfileSettingFiles(IBrowser browser, Func<ISettingFile, bool> write)
        {
            var results = browser.GetAllProfileSettingFiles().Select(write).ToList();
            // The Count test stops an empty file set from reporting success, since All over no
            // results is true.
            return results.Count > 0 && results.All(written => written);
        }
    }
}
