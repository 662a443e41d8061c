/*
 * Empties the moz_formhistory table in a profile's formhistory.sqlite through the base ExecuteSql
 * and returns its result.
 */
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Cleaning
{
    public class FirefoxFormDataCleaningStrategy : ProfileCleaningStrategy
    {
        public FirefoxFormDataCleaningStrategy(IBrowser browser, ICytaLin log) : base(browser, log)
        {
        }

        protected override bool CleanProfile(IProfile profile)
        {
            return ExecuteSql(profile, "formhistory.sqlite", "DELETE FROM moz_formhistory");
        }
    }
}
