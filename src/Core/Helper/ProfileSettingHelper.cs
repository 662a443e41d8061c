using System;
using System.Linq;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Helper
{
    public static class ProfileSettingHelper
    {
        /// <summary>
        /// Null where no profile setting file is loaded, else true only when every profile's value
        /// (fallbackValue where absent) is true.
        /// </summary>
        public static bool? GetBoolSettingValueFromAllProfileSettingFiles(IBrowser browser, string settingName, bool fallbackValue)
        {
            return AllProfileSettingFilesMatch(browser, file => file.ReadBoolSetting(settingName, fallbackValue));
        }

        /// <summary>
        /// True when every file was written; false where there is none.
        /// </summary>
        public static bool WriteBoolSettingToAllProfileSettingFiles(IBrowser browser, string settingName, bool value)
        {
            return WriteToAllProfileSettingFiles(browser, file => file.WriteBoolSetting(settingName, value));
        }

        public static bool? AllProfileSettingFilesMatch(IBrowser browser, Func<ISettingFile, bool> check)
        {
            var files = browser.GetAllProfileSettingFiles().ToList();
            return files.Count == 0 ? (bool?)null : files.All(check);
        }

        /// <summary>
        /// Every file is tried, even after one fails.
        /// </summary>
        public static bool WriteToAllProfileSettingFiles(IBrowser browser, Func<ISettingFile, bool> write)
        {
            var results = browser.GetAllProfileSettingFiles().Select(write).ToList();
            return results.Count > 0 && results.All(written => written);
        }
    }
}
