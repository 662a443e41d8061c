/*
 * Backs up and restores the profile's places.sqlite through the shared copy logic in
 * FileBackupStrategy.
 */
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Backup
{
    public class FirefoxBookmarkBackupStrategy : FileBackupStrategy
    {
        public FirefoxBookmarkBackupStrategy(ICytaLin log) : base(log, "places.sqlite")
        {
        }
    }
}
