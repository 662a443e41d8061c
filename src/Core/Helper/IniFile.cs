/*
 * Parses an INI file in the constructor into case-insensitive sections holding case-insensitive
 * key/value pairs. Lookups by section and key return null for anything absent.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TorroVia.Core.Helper
{
    public class IniFile
    {
        private readonly Dictionary<string, Dictionary<string, string>> _sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IniFile(string path)
        {
            Dictionary<string, string> section = null;
            foreach (var rawLine in File.ReadAllLines(path))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    // A repeated header starts a fresh dictionary, which replaces the earlier
                    // section's entries.
                    _sections[line.Substring(1, line.Length - 2)] = section;
                }
                else if (section != null && line.Contains("=") && !line.StartsWith(";"))
                {
                    // Lines before the first header, lines starting with ; and lines without = are
                    // skipped. The split is at the first =, so Path=a=b gives key Path and value
                    // a=b; a repeated key keeps its last value.
                    var separator = line.IndexOf('=');
                    section[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
        }

        public ICollection<string> Sections => _sections.Keys;

        public string this[string section, string key] =>
            _sections.TryGetValue(section, out var values) && values.TryGetValue(key, out var value) ? value : null;
    }
}
