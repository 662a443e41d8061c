/*
 * Reads and changes prefs.js content through FirefoxPreferencesHelper. Each read passes
 * LoadContent() and the pref name to a typed getter together with a fallback. Each change builds a
 * complete new content string and hands it to WriteNewContentToSettingFile. The constructor loads
 * the initial content with FileHelper and passes it to the base. Typed writes first turn the value
 * into its prefs.js literal text and then all go through WriteSetting.
 */
using System;
using System.Collections.Generic;
using TorroVia.Core.Helper;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models
{
    public class FirefoxSettingFile : SettingFile
    {
        public FirefoxSettingFile(string fullPath, ICytaLin log) : base(fullPath, log,
            FileHelper.LoadFileContent(fullPath, log))
        {
        }

        public override bool ReadBoolSetting(string settingName, bool fallbackValue)
        {
            return FirefoxPreferencesHelper.GetFirefoxBoolSettingValue(LoadContent(),
                settingName, fallbackValue);
        }

        public override bool WriteBoolSetting(string settingName, bool value)
        {
            // bool.ToString gives "True" or "False", so ToLower yields the prefs.js literals true
            // and false.
            return WriteSetting(settingName, value.ToString().ToLower());
        }

        public override int ReadIntSetting(string settingName, int fallbackValue)
        {
            return FirefoxPreferencesHelper.GetFirefoxIntSettingValue(LoadContent(),
                settingName, fallbackValue);
        }

        public override bool WriteIntSetting(string settingName, int value)
        {
            // Written bare with no quotes, so 5 is stored as 5.
            return WriteSetting(settingName, value.ToString());
        }

        public override string ReadStringSetting(string settingName, string fallbackValue)
        {
            return FirefoxPreferencesHelper.GetFirefoxStringSettingValue(LoadContent(),
                settingName, fallbackValue);
        }

        public override bool WriteStringSetting(string settingName, string value)
        {
            // Wrapped in double quotes to form a JavaScript string literal, with backslashes and
            // quotes inside value escaped.
            return WriteSetting(settingName, "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
        }

        public override bool RemoveSetting(string settingName)
        {
            // The name is used as a pattern, so removal follows DeleteSettingsStringByPattern's
            // matching. Unlike the typed writes, exceptions here are not caught.
            var newFileContent = FirefoxPreferencesHelper.DeleteSettingsStringByPattern(LoadContent(), settingName);
            return WriteNewContentToSettingFile(newFileContent);
        }

        public List<string> GetFirefoxSettingStringsByPattern(string pattern)
        {
            return FirefoxPreferencesHelper.GetFirefoxSettingStringsByPattern(LoadContent(), pattern);
        }

        public bool DeleteSettingsStringByPattern(string pattern)
        {
            var newFileContent = FirefoxPreferencesHelper.DeleteSettingsStringByPattern(LoadContent(), pattern);
            return WriteNewContentToSettingFile(newFileContent);
        }

        public bool InsertSettingsString(List<string> settingsStrings)
        {
            var newFileContent = FirefoxPreferencesHelper.InsertSettingsString(LoadContent(), settingsStrings);
            return WriteNewContentToSettingFile(newFileContent);
        }

        /// <summary>
        /// Any exception while building or writing the content is logged with the file path and
        /// reported as false.
        /// </summary>
        private bool WriteSetting(string settingName, object value)
        {
            try
            {
                var content = FirefoxPreferencesHelper.GetNewFirefoxSettingFileString(LoadContent(),
                                                                                      settingName,
                                                                                      value);
                return WriteNewContentToSettingFile(content);
            }
            catch (Exception ex)
            {
                _log?.Error($"Could not write setting file ({FullPath})", ex);
                return false;
            }
        }
    }
}
