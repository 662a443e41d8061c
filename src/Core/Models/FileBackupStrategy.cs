/*
 * Copies a fixed list of names, each a file or a folder, from the profile folder to a backup
 * folder on Backup and the other way on Restore. Both directions share one copy routine, which
 * logs and returns false on the first exception.
 */
using System;
using System.IO;
using CytaLin.Commons.Interfaces;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models
{
    public abstract class FileBackupStrategy : IBackupStrategy
    {
        private readonly ICytaLin _log;
        private readonly string[] _names;

        /// <summary>
        /// The names are relative to both the profile folder and the backup folder.
        /// </summary>
        protected FileBackupStrategy(ICytaLin log, params string[] names)
        {
            _log = log;
            _names = names;
        }

        public bool Backup(IProfile profile, string folder)
        {
            return Copy(profile.FullPath, folder);
        }

        public bool Restore(IProfile profile, string folder)
        {
            return Copy(folder, profile.FullPath);
        }

        private bool Copy(string sourceFolder, string targetFolder)
        {
            try
            {
                Directory.CreateDirectory(targetFolder);
                foreach (var name in _names)
                {
                    var source = Path.Combine(sourceFolder, name);
                    // A name found as neither a file nor a folder is skipped, and the copy still
                    // reports true.
                    if (File.Exists(source))
                    {
                        // Existing target files are overwritten. Folders are merged, so files that
                        // exist only in the target stay.
                        File.Copy(source, Path.Combine(targetFolder, name), true);
                    }
                    else if (Directory.Exists(source))
                    {
                        CopyFolder(source, Path.Combine(targetFolder, name));
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Copies made before the failure are kept.
                _log?.Error($"Could not copy {string.Join(", ", _names)} from {sourceFolder} to {targetFolder}", ex);
                return false;
            }
        }

        private static void CopyFolder(string sourceFolder, string targetFolder)
        {
            Directory.CreateDirectory(targetFolder);
            foreach (var file in Directory.GetFiles(sourceFolder))
            {
                File.Copy(file, Path.Combine(targetFolder, Path.GetFileName(file)), true);
            }

            foreach (var folder in Directory.GetDirectories(sourceFolder))
            {
                CopyFolder(folder, Path.Combine(targetFolder, Path.GetFileName(folder)));
            }
        }
    }
}
