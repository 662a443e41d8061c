/*
 * Clears download traces from a profile's places.sqlite in one SQL batch. It deletes visits whose
 * visit_type equals the @visitType parameter, and annotations whose attribute name matches the
 * LIKE pattern downloads/%.
 */
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;
using System.Collections.Generic;

namespace TorroVia.Firefox.Models.Cleaning
{
    public class FirefoxDownloadlistCleaningStrategy : ProfileCleaningStrategy
    {
        public FirefoxDownloadlistCleaningStrategy(IBrowser browser, ICytaLin log) : base(browser, log)
        {
        }

        protected override bool CleanProfile(IProfile profile)
        {
            return ExecuteSql(profile, "places.sqlite",
                "DELETE FROM moz_historyvisits WHERE visit_type = @visitType; " +
                "DELETE FROM moz_annos WHERE anno_attribute_id IN " +
                "(SELECT id FROM moz_anno_attributes WHERE name LIKE @attributePrefix)",
                new Dictionary<string, object> { { "@visitType", 7 }, { "@attributePrefix", "downloads/%" } });
        }
    }
}
