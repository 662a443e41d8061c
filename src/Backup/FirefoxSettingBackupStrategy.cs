/*
 * Backs up and restores the profile file named by FirefoxBrowser.PreferenceFileName through
 * FileBackupStrategy's copy.
 */
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Backup
{
    public class FirefoxSettingBackupStrategy : FileBackupStrategy
    {
        public FirefoxSettingBackupStrategy(ICytaLin log) : base(log, FirefoxBrowser.PreferenceFileName)
        {
        }
    }
}
