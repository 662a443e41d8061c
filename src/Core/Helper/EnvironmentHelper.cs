using System;

namespace TorroVia.Core.Helper
{
    public static class EnvironmentHelper
    {
        public static string LoggedInAppDataPath =>
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// Firefox keeps a profile's cache here, under the same profile folder name.
        /// </summary>
        public static string LoggedInLocalAppDataPath =>
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    }
}
