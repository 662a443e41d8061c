/*
 * Opens a registry subkey from the 64-bit view of the hive, falls back to the 32-bit view, and
 * returns null when neither has it.
 */
using Microsoft.Win32;

namespace TorroVia.Core.Helper
{
    public static class RegistryViewHelper
    {
        public static RegistryKey Get32BitOr64BitRegistryKey(string subKey, RegistryHive hive)
        {
            return RegistryKey.OpenBaseKey(hive, RegistryView.Registry64).OpenSubKey(subKey) ??
                   RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(subKey);
        }
    }
}
