using Microsoft.Win32;

namespace TorroVia.Core.Helper
{
    public static class RegistryViewHelper
    {
        /// <summary>
        /// The key in the 64-bit view, else in the 32-bit view, else null.
        /// </summary>
        public static RegistryKey Get32BitOr64BitRegistryKey(string subKey, RegistryHive hive)
        {
            return RegistryKey.OpenBaseKey(hive, RegistryView.Registry64).OpenSubKey(subKey) ??
                   RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(subKey);
        }
    }
}
