/*
 * Gives the current user's roaming and local application data folders, read again from Environment
 * on every access.
 */
using System;

namespace TorroVia.Core.Helper
{
    public static class EnvironmentHelper
    {
        public static string LoggedInAppDataPath =>
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public static string LoggedInLocalAppDataPath =>
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    }
}
