/*
 * Builds a fixed Windows Firefox user agent string. The trimmed version goes into both the rv: and
 * Firefox/ slots, and null leaves them empty.
 */
namespace TorroVia.Core.Helper
{
    public static class UserAgentHelper
    {
        public static string GetFireFoxAnonymizedString(string version)
        {
            var trimmedVersion = version?.Trim();
            return $"Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:{trimmedVersion}) Gecko/20100101 " +
                   $"Firefox/{trimmedVersion} anonymized by Obrotia";
        }
    }
}
