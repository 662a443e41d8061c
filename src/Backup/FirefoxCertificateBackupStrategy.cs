/*
 * Backs up and restores the profile's cert9.db through the shared copy logic in
 * FileBackupStrategy.
 */
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Backup
{
    public class FirefoxCertificateBackupStrategy : FileBackupStrategy
    {
        public FirefoxCertificateBackupStrategy(ICytaLin log) : base(log, "cert9.db")
        {
        }
    }
}
