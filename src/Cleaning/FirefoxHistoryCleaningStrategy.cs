/*
 * Wipes every visit in a profile's places.sqlite, then deletes the places that no bookmark points
 * to.
 */
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Cleaning
{
    public class FirefoxHistoryCleaningStrategy : ProfileCleaningStrategy
    {
        public FirefoxHistoryCleaningStrategy(IBrowser browser, ICytaLin log) : base(browser, log)
        {
        }

        protected override bool CleanProfile(IProfile profile)
        {
            // The IS NOT NULL filter matters: one NULL in a NOT IN list makes the test unknown for
            // every row, so nothing would be deleted.
            return ExecuteSql(profile, "places.sqlite",
                "DELETE FROM moz_historyvisits; " +
                "DELETE FROM moz_places WHERE id NOT IN (SELECT fk FROM moz_bookmarks WHERE fk IS NOT NULL)");
        }
    }
}
