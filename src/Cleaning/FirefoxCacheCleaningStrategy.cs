/*
 * Cleans a per-profile folder, cache2 by default, that sits under the local application data tree
 * instead of inside the profile folder.
 */
using System.IO;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;
using ZetaLongPaths;

namespace TorroVia.Firefox.Models.Cleaning
{
    public class FirefoxCacheCleaningStrategy : ProfileCleaningStrategy
    {
        private readonly string _folderName;

        public FirefoxCacheCleaningStrategy(IBrowser browser, ICytaLin log) : this(browser, log, "cache2")
        {
        }

        /// <summary>
        /// Subclasses pass another folder name to reuse the same path logic.
        /// </summary>
        protected FirefoxCacheCleaningStrategy(IBrowser browser, ICytaLin log, string folderName) : base(browser, log)
        {
            _folderName = folderName;
        }

        protected override bool CleanProfile(IProfile profile)
        {
            // Only the last segment of FullPath is kept, so a profile ending in abc.default maps
            // to LocalAppData\Mozilla\Firefox\Profiles\abc.default\cache2.
            return DeleteFolder(ZlpPathHelper.Combine(EnvironmentHelper.LoggedInLocalAppDataPath,
                @"Mozilla\Firefox\Profiles", Path.GetFileName(profile.FullPath), _folderName));
        }
    }
}
