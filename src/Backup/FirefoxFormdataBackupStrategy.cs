/*
 * Backs up and restores the profile's formhistory.sqlite through the copy logic in
 * FileBackupStrategy.
 */
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Backup
{
    public class FirefoxFormdataBackupStrategy : FileBackupStrategy
    {
        public FirefoxFormdataBackupStrategy(ICytaLin log) : base(log, "formhistory.sqlite")
        {
        }
    }
}
