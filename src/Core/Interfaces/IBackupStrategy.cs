/*
 * Copies a profile's data into a backup folder and back again.
 */
namespace TorroVia.Core.Interfaces
{
    public interface IBackupStrategy
    {
        bool Backup(IProfile profile, string folder);
        bool Restore(IProfile profile, string folder);
    }
}
