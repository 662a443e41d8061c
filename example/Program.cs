/*
 * Console demo: builds a FirefoxBrowser with a new RecommendationService and stops if Firefox is
 * not installed. Otherwise it prints the version, each profile with its default flag and path, and
 * each setting's current value beside its recommended value.
 */
using System;
using TorroVia.Core.Service;
using TorroVia.Firefox.Models;

namespace TorroVia.Firefox.Example
{
    internal static class Program
    {
        private static void Main()
        {
            var browser = new FirefoxBrowser(null, new RecommendationService());
            if (!browser.IsInstalled())
            {
                Console.WriteLine("Firefox is not installed.");
                return;
            }

            Console.WriteLine($"Firefox {browser.GetVersion()}");
            foreach (var profile in browser.GetProfiles())
            {
                Console.WriteLine($"Profile {profile.Name}{(profile.IsDefault ? " (default)" : "")}: {profile.FullPath}");
            }

            foreach (var setting in browser.GetAllSettings())
            {
                Console.WriteLine($"{setting.SettingType}: {setting.Value} (recommended {setting.RecommendedValue})");
            }
        }
    }
}
