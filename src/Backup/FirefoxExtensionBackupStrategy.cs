/*
 * Copies extensions.json and the extensions entry between profile and backup, recursing if that
 * entry is a folder.
 */
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models.Backup
{
    public class FirefoxExtensionBackupStrategy : FileBackupStrategy
    {
        public FirefoxExtensionBackupStrategy(ICytaLin log) : base(log, "extensions.json", "extensions")
        {
        }
    }
}
