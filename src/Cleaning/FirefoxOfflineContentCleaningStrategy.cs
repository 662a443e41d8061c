/*
 * Reuses the cache cleaner's path logic with the OfflineCache folder in place of cache2.
 */
using TorroVia.Core.Interfaces;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Cleaning
{
    public class FirefoxOfflineContentCleaningStrategy : FirefoxCacheCleaningStrategy
    {
        public FirefoxOfflineContentCleaningStrategy(IBrowser browser, ICytaLin log) : base(browser, log, "OfflineCache")
        {
        }
    }
}
