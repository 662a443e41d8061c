/*
 * Points SqliteBasedProfileCookieProvider at the cookies.sqlite file in the given profile folder,
 * using the moz_cookies table and its host column for the host.
 */
using System.IO;
using CytaLin.Commons.Interfaces;
using TorroVia.Core.Models.Cookies;

namespace TorroVia.Firefox.Models
{
    public class FirefoxProfileCookieProvider : SqliteBasedProfileCookieProvider
    {
        public FirefoxProfileCookieProvider(string profilePath, ICytaLin log)
            : base(
                Path.Combine(profilePath, "cookies.sqlite"),
                "moz_cookies",
                new ColumnNames
                {
                    Host = "host"
                },
                log)
        {
        }
    }
}
