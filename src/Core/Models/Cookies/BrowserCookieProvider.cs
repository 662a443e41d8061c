/*
 * Merges the cookie hosts from each profile's own CookieProvider, which must not be null, into one
 * list and logs the count. Duplicates are dropped by exact, case-sensitive string match.
 */
using System.Collections.Generic;
using System.Linq;
using CytaLin.Commons.Interfaces;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Cookies
{
    public class BrowserCookieProvider : ICookieInformationProvider
    {
        private readonly IBrowser _browser;
        private readonly ICytaLin _log;

        public BrowserCookieProvider(IBrowser browser, ICytaLin log)
        {
            _browser = browser;
            _log = log;
        }

        public IEnumerable<string> GetCookieHosts()
        {
            var hosts = _browser.GetProfiles().SelectMany(profile => profile.CookieProvider.GetCookieHosts()).Distinct().ToList();
            _log?.Debug($"{hosts.Count} cookie hosts found");
            return hosts;
        }
    }
}
