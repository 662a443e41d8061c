/*
 * Backs up and restores the profile's cookies.sqlite through the shared copy logic in
 * FileBackupStrategy.
 */
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Backup
{
    public class FirefoxCookieBackupStrategy : FileBackupStrategy
    {
        public FirefoxCookieBackupStrategy(ICytaLin log) : base(log, "cookies.sqlite")
        {
        }
    }
}
