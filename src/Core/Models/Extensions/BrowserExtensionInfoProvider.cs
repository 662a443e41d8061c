/*
 * Answers extension questions for a browser by asking each profile that implements
 * IExtensionInfoProvider; other profiles are ignored.
 */
using System;
using System.Linq;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Extensions
{
    public class BrowserExtensionInfoProvider : IBrowserExtensionInfoProvider
    {
        private readonly IBrowser _browser;

        public BrowserExtensionInfoProvider(IBrowser browser)
        {
            _browser = browser;
        }

        public bool IsExtensionInstalled(string extensionId, bool checkForAllProfiles)
        {
            return AskProfiles(profile => profile.IsExtensionInstalled(extensionId), checkForAllProfiles);
        }

        public bool IsExtensionActive(string extensionId, bool checkForAllProfiles)
        {
            return AskProfiles(profile => profile.IsExtensionActive(extensionId), checkForAllProfiles);
        }

        private bool AskProfiles(Func<IExtensionInfoProvider, bool> question, bool checkForAllProfiles)
        {
            var profiles = _browser.GetProfiles().OfType<IExtensionInfoProvider>().ToList();
            // If no profile implements it, the answer is false. With three such profiles and the
            // extension in one, any-mode answers true and all-mode answers false.
            return profiles.Count > 0 && (checkForAllProfiles ? profiles.All(question) : profiles.Any(question));
        }
    }
}
