/*
 * Deletes the rows of a profile's moz_cookies table in cookies.sqlite, except rows whose host is
 * on the app settings' cookie whitelist.
 */
using System.Linq;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Cleaning
{
    public class FirefoxCookiesCleaningStrategy : ProfileCleaningStrategy
    {
        private readonly IAppSettings _appSettings;

        public FirefoxCookiesCleaningStrategy(IBrowser browser, ICytaLin log, IAppSettings appSettings) : base(browser, log)
        {
            _appSettings = appSettings;
        }

        protected override bool CleanProfile(IProfile profile)
        {
            // Each whitelisted host becomes a numbered parameter, so ["a.com", "b.com"] gives
            // @host0 and @host1. A null settings object or a null list means no whitelist.
            var parameters = (_appSettings?.CookieWhitelist ?? Enumerable.Empty<string>())
                .Select((host, index) => new { host, index })
                .ToDictionary(whitelisted => "@host" + whitelisted.index, whitelisted => (object)whitelisted.host);
            var sql = "DELETE FROM moz_cookies";
            if (parameters.Count > 0)
            {
                // With that example the statement ends WHERE host NOT IN (@host0, @host1). With no
                // whitelist, every cookie is deleted.
                sql += $" WHERE host NOT IN ({string.Join(", ", parameters.Keys)})";
            }

            return ExecuteSql(profile, "cookies.sqlite", sql, parameters);
        }
    }
}
