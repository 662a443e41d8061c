/*
 * One setting file: its path and loaded text, typed reads that fall back to a given value, and
 * writes and removals that return a bool result. JsonSettingFile treats setting names as JSON
 * paths.
 */
namespace TorroVia.Core.Interfaces
{
    public interface ISettingFile
    {
        string FullPath { get; }
        string Content { get; }
        bool ContentLoaded { get; }
        bool ReadBoolSetting(string settingName, bool fallbackValue);
        bool WriteBoolSetting(string settingName, bool value);
        int ReadIntSetting(string settingName, int fallbackValue);
        bool WriteIntSetting(string settingName, int value);
        string ReadStringSetting(string settingName, string fallbackValue);
        bool WriteStringSetting(string settingName, string value);
        bool RemoveSetting(string settingName);
    }
}
