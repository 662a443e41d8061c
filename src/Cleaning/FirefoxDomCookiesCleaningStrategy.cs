/*
 * Cleans DOM storage by passing the path of webappsstore.sqlite inside the profile folder to the
 * base DeleteFile and returning its result.
 */
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;
using System.IO;

namespace TorroVia.Firefox.Models.Cleaning
{
    public class FirefoxDomCookiesCleaningStrategy : ProfileCleaningStrategy
    {
        public FirefoxDomCookiesCleaningStrategy(IBrowser browser, ICytaLin log) : base(browser, log)
        {
        }

        protected override bool CleanProfile(IProfile profile)
        {
            return DeleteFile(Path.Combine(profile.FullPath, "webappsstore.sqlite"));
        }
    }
}
