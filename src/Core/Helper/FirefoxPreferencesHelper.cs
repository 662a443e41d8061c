/*
 * Reads and edits Firefox preference text, in which each setting is a line of the form
 * user_pref("name", value);. Every operation splits the text on '\n' and tests each line against
 * one regex. Lines of any other shape, such as comments, are never taken as settings and are kept
 * on edit. Lookups use the first line with the exact name; pattern operations test names with an
 * unanchored regex.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorroVia.Core.Helper
{
    public static class FirefoxPreferencesHelper
    {
        /// <summary>
        /// The name may not contain a quote. The value is everything between the comma and the last
        /// ");", and spaces are allowed around the line.
        /// </summary>
        private static readonly Regex _settingLine = new Regex("^\\s*user_pref\\(\"(?<name>[^\"]*)\",\\s*(?<value>.*)\\);\\s*$");

        public static bool GetFirefoxBoolSettingValue(string content, string settingName, bool fallbackValue)
        {
            return bool.TryParse(GetRawValue(content, settingName), out var value) ? value : fallbackValue;
        }

        public static int GetFirefoxIntSettingValue(string content, string settingName, int fallbackValue)
        {
            return int.TryParse(GetRawValue(content, settingName), out var value) ? value : fallbackValue;
        }

        public static string GetFirefoxStringSettingValue(string content, string settingName, string fallbackValue)
        {
            var value = GetRawValue(content, settingName);
            // A missing, unquoted or one-character raw value returns fallbackValue. For
            // user_pref("a", "x\"y"); the inner text x\"y is unescaped to x"y.
            if (value == null || value.Length < 2 || !value.StartsWith("\"") || !value.EndsWith("\""))
            {
                return fallbackValue;
            }

            return Regex.Replace(value.Substring(1, value.Length - 2), "\\\\([\\\\\"])", "$1");
        }

        public static string GetNewFirefoxSettingFileString(string content, string settingName, object value)
        {
            var lines = GetLines(content);
            // Only the first line with this name is edited; a missing name is appended as a new
            // line.
            var index = lines.FindIndex(line => GetName(line) == settingName);
            var newLine = $"user_pref(\"{settingName}\", {value});";
            if (index < 0)
            {
                return InsertSettingsString(content, new List<string> { newLine });
            }

            var match = _settingLine.Match(lines[index]);
            var valueGroup = match.Groups["value"];
            // The value group is replaced by position, so leading spaces and the closing ");"
            // survive. The value is written through its ToString, so the caller supplies any
            // quoting.
            lines[index] = lines[index].Substring(0, valueGroup.Index) + value + lines[index].Substring(valueGroup.Index + valueGroup.Length);
            return string.Join("\n", lines);
        }

        public static List<string> GetFirefoxSettingStringsByPattern(string content, string pattern)
        {
            return GetLines(content).Where(line => NameMatches(line, pattern)).ToList();
        }

        public static string DeleteSettingsStringByPattern(string content, string pattern)
        {
            // The pattern is unanchored: "tracking" also removes "x.tracking.y". Lines that are
            // not settings are never removed.
            return string.Join("\n", GetLines(content).Where(line => !NameMatches(line, pattern)));
        }

        public static string InsertSettingsString(string content, List<string> settingsStrings)
        {
            content = content ?? "";
            // Adds the missing separator: "a" plus ["b"] gives "a\nb\n". Null or empty content
            // gives just the new lines.
            if (content.Length > 0 && !content.EndsWith("\n"))
            {
                content += "\n";
            }

            return content + string.Join("", settingsStrings.Select(s => s + "\n"));
        }

        private static List<string> GetLines(string content)
        {
            // Any '\r' stays at the end of its line. The regex's trailing \s* accepts it, and
            // joining with '\n' restores CRLF text.
            return (content ?? "").Split('\n').ToList();
        }

        private static string GetName(string line)
        {
            var match = _settingLine.Match(line);
            return match.Success ? match.Groups["name"].Value : null;
        }

        private static bool NameMatches(string line, string pattern)
        {
            var name = GetName(line);
            return name != null && Regex.IsMatch(name, pattern);
        }

        private static string GetRawValue(string content, string settingName)
        {
            var line = GetLines(content).FirstOrDefault(l => GetName(l) == settingName);
            return line == null ? null : _settingLine.Match(line).Groups["value"].Value.Trim();
        }
    }
}
