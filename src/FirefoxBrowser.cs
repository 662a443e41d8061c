/*
 * Finds a Firefox installation for the logged-in user through the registry and the profiles.ini
 * under AppData, then exposes its profiles, prefs.js setting files, settings, strategies, and
 * user-agent and sync controls. The constructor reads the version once and builds the extension
 * and cookie providers and the backup and cleaning strategy lists. Profile discovery runs
 * GetProfiles, then GetProfilesByProfileIni, GetBrowserIni and GetProfileIniPath, and filters each
 * entry with IsValidProfile. Both setting-file methods start again from GetProfiles, so each call
 * rereads profiles.ini. User-agent and sync changes are written to each profile's prefs.js through
 * those setting files.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;
using TorroVia.Core.ProcessManager;
using TorroVia.Core.Service;
using TorroVia.Firefox.Models.Backup;
using TorroVia.Firefox.Models.Cleaning;
using TorroVia.Firefox.Models.Settings;
using CytaLin.Commons.Interfaces;
using Microsoft.Win32;
using ZetaLongPaths;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TorroVia.Core;
using TorroVia.Core.Models;
using TorroVia.Core.Models.Extensions;
using TorroVia.Core.Models.Cookies;

namespace TorroVia.Firefox.Models
{
    public class FirefoxBrowser : IBrowser, IAnonymize, IBrowserExtensionInfoProvider, IPreferencesSyncable
    {
        /// <summary>
        /// Process name without ".exe". It is used as given for the process checks and with ".exe"
        /// appended for the launch path.
        /// </summary>
        private static readonly string _processName = @"firefox";

        /// <summary>
        /// IsValidProfile and GetProfileSettingFile both look for this file, and a profile folder
        /// without it is never reported.
        /// </summary>
        public static readonly string PreferenceFileName = "prefs.js";
        /// <summary>
        /// Relative to AppData. GetProfiles joins it with the AppData path, and
        /// GetProfilesByProfileIni joins it with each profile's Path entry.
        /// </summary>
        private static readonly string _profilesPath = @"Mozilla\Firefox\Profiles";

        /// <summary>
        /// Upper case so that GetProfileIniPath can compare it with path.ToUpper(), which makes the
        /// trailing-folder check case-insensitive.
        /// </summary>
        private static readonly string _profilesString = @"PROFILES";
        private static readonly string _profilesFileName = "profiles.ini";

        /// <summary>
        /// The version lookup probes both keys in CurrentUser and LocalMachine, but
        /// RegistryKeyExists looks only in CurrentUser.
        /// </summary>
        private static readonly IEnumerable<string> _registryKeys = new List<string>
        {
            "Software\\Mozilla\\Firefox",
            "Software\\Mozilla\\Mozilla Firefox",
        };

        private readonly ICytaLin _log;
        private readonly RecommendationService _recommendationService;
        private readonly IAppSettings _appSettings;
        /// <summary>
        /// Read once in the constructor. GetVersion and SetUserAgentAnonymized both use this cached
        /// value, so an update installed while this object lives is not seen.
        /// </summary>
        private readonly string _version;
        private readonly IBrowserExtensionInfoProvider _extensionInfoProvider;

        /// <summary>
        /// appSettings may be null. It reaches only the cookie cleaning strategy.
        /// </summary>
        public FirefoxBrowser(ICytaLin log, RecommendationService recommendationService, IAppSettings appSettings = null)
        {
            _log = log;
            _recommendationService = recommendationService;
            _appSettings = appSettings;

            // Must run before anything that uses _version. Exceptions are caught inside
            // GetFirefoxVersion and never escape the constructor.
            _version = GetFirefoxVersion();

            // The explicit IBrowserExtensionInfoProvider members forward to this helper, which
            // receives this browser.
            _extensionInfoProvider = new BrowserExtensionInfoProvider(this);

            CookieProvider = new BrowserCookieProvider(this, _log);

            // Both lists are built once here. The getters return these same instances, so any
            // change a caller makes to a list persists.
            InitBackupStrategies();
            InitCleaningStrategies();
        }

        public ICookieInformationProvider CookieProvider { get; }

        public string BrowserDownloadUrl => @"https://www.mozilla.org/firefox/new/";

        private List<IBackupStrategy> _backupStrategies;
        private List<ICleaningStrategy> _cleaningStrategies;



        public BrowserType GetBrowserType()
        {
            return BrowserType.Firefox;
        }

        public string GetVersion()
        {
            return _version;
        }

        public bool IsActive()
        {
            return ProcessChecker.IsActive(_processName);
        }

        public bool IsInstalled()
        {
            // Any exception from profile scanning or the registry becomes false instead of
            // propagating.
            try
            {
                var profiles = GetProfiles();

                // GetProfiles runs first, so its exceptions are caught as well. Both a CurrentUser
                // registry key and at least one valid profile are required.
                return RegistryKeyExists() && profiles.Count() > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private string GetBrowserInstallPath()
        {
            // App Paths is read from CurrentUser first and from LocalMachine only when that key is
            // missing. Its Path value is used as a folder, which LaunchBrowser joins with
            // firefox.exe.
            var key =
                RegistryViewHelper.Get32BitOr64BitRegistryKey(
                    "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\firefox.exe",
                    RegistryHive.CurrentUser) ??
                RegistryViewHelper.Get32BitOr64BitRegistryKey(
                    "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\firefox.exe",
                    RegistryHive.LocalMachine);
            if (key == null)
            {
                return null;
            }

            // The key is disposed even if GetValue throws. A missing Path value gives null.
            using (key)
            {
                var path = key.GetValue("Path");
                return path?.ToString();
            }
        }

        private string GetFirefoxVersion()
        {
            string result = null;

            // Firefox saves an entry (i.e. 64.0 (x64 en-US)) for every update
            var registryKeys = new List<RegistryKey>();
            try
            {
                // Two paths in two hives give up to four keys, in this order: path one
                // CurrentUser, path one LocalMachine, path two CurrentUser, path two LocalMachine.
                // Missing keys are added as null and filtered out next.
                foreach (var registryKey in _registryKeys)
                {
                    registryKeys.Add(RegistryViewHelper.Get32BitOr64BitRegistryKey(registryKey,
                        RegistryHive.CurrentUser));
                    registryKeys.Add(RegistryViewHelper.Get32BitOr64BitRegistryKey(registryKey,
                        RegistryHive.LocalMachine));
                }

                // Each key picks its own highest major version, and result is overwritten by every
                // later key that finds one. The last key in the order above with a usable name
                // therefore wins.
                foreach (var key in registryKeys.Where(x => x != null))
                {
                    var subKeyNames = key.GetSubKeyNames();

                    string currentVersion = "";
                    // Starting at 0 means only a major above 0 can be chosen.
                    int currentMaxVersionValue = 0;
                    foreach (var subKeyName in subKeyNames)
                    {
                        if (string.IsNullOrEmpty(subKeyName))
                        {
                            continue;
                        }

                        // A non-numeric prefix such as "abc.1" throws FormatException here and,
                        // like any failure in this block, drops only that one name.
                        try
                        {
                            // The digits before the first "." count, so "64.0 (x64 en-US)" gives 64
                            // and "120.0 (x64 en-US)" gives 120. Names without a "." are skipped,
                            // and names that tie on the major keep the first one seen.
                            int majorVersionOfKey = Int32.Parse(subKeyName.Substring(0, subKeyName.IndexOf('.')));

                            if (majorVersionOfKey > currentMaxVersionValue)
                            {
                                currentMaxVersionValue = majorVersionOfKey;
                                currentVersion = subKeyName;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (!string.IsNullOrEmpty(currentVersion))
                    {
                        // Keeps the major and four more characters and drops "(": "64.0 (x64 en-US)"
                        // becomes "64.0 " with a trailing space, and "120.0.1 (x64)" becomes
                        // "120.0.1". A name too short for that throws here and is caught below,
                        // leaving null.
                        result = currentVersion.Substring(0, currentVersion.IndexOf('.') + 4);
                        result = result.Replace("(", "");
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged at debug level only. Whatever result held at that point is returned.
                _log?.Debug("Error, while identifing browser by key.", ex);
            }
            finally
            {
                // Runs on success and failure alike. Null entries for missing keys are skipped by
                // ?.
                registryKeys.ForEach(key => key?.Dispose());
            }

            return result;
        }

        private bool RegistryKeyExists()
        {
            // Only the CurrentUser hive is consulted. The first key found returns true, and using
            // disposes it before returning.
            foreach (string registryKey in _registryKeys)
            {
                using (var key = RegistryViewHelper.Get32BitOr64BitRegistryKey(registryKey,
                        RegistryHive.CurrentUser))
                {
                    if (key != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null when profiles.ini is absent, and GetProfilesByProfileIni turns that null
        /// into an empty list.
        /// </summary>
        private IniFile GetBrowserIni(string path)
        {
            string iniPath = GetProfileIniPath(path);
            if (!ZlpIOHelper.FileExists(iniPath))
            {
                return null;
            }

            return new IniFile(iniPath);
        }

        public IEnumerable<IProfile> GetProfiles()
        {
            string appData = EnvironmentHelper.LoggedInAppDataPath;

            string pathToProfile = ZlpPathHelper.Combine(appData, _profilesPath);

            if (!ZlpIOHelper.DirectoryExists(pathToProfile))
            {
                return new List<IProfile>();
            }

            // GetProfileIniPath strips the trailing Profiles folder from this path, so
            // profiles.ini is read from the Firefox folder one level up.
            List<IProfile> profiles = GetProfilesByProfileIni(pathToProfile);

            // Every branch returns either the found list or a new empty list, never null.
            if (profiles.Count > 0)
            {
                return profiles;
            }


            return new List<IProfile>();
        }



        private List<IProfile> GetProfilesByProfileIni(string path)
        {
            //Read Browser ini at defined path
            IniFile browserIniFile = GetBrowserIni(path);

            List<IProfile> browserProfiles = new List<IProfile>();

            if (browserIniFile == null)
            {
                return browserProfiles;
            }

            // Probes Profile0 to Profile(n-1), where n counts all sections, not only profile
            // sections. For example, with General, Profile0 and Profile1, n is 3, so Profile2 is
            // also probed; a probe whose Path reads null or empty is skipped.
            for (int i = 0; i < browserIniFile.Sections.Count; i++)
            {
                var profileName = "Profile" + i;
                var name = browserIniFile[profileName, "Name"];
                // For example, "Profiles/abcd.default" loses its prefix and becomes
                // <AppData>\Mozilla\Firefox\Profiles\abcd.default. This join is made whatever
                // IsRelative holds; that flag is only stored on the profile.
                var profilePath = browserIniFile[profileName, "Path"]?.Replace(@"Profiles/", "");

                if (!string.IsNullOrEmpty(profilePath))
                {
                    profilePath = ZlpPathHelper.Combine(EnvironmentHelper.LoggedInAppDataPath,
                        _profilesPath, profilePath);

                    // Firefox writes the flags as 1 or 0; a missing or unparsable flag is read as false.
                    bool isDefaultProfile = IsIniFlagSet(browserIniFile[profileName, "Default"]);
                    bool isPathRelative = IsIniFlagSet(browserIniFile[profileName, "IsRelative"]);

                    // Profiles that fail IsValidProfile are dropped without any logging.
                    if (IsValidProfile(name, profilePath))
                    {
                        browserProfiles.Add(new FirefoxProfile(name, profilePath, isDefaultProfile, isPathRelative, _log));
                    }
                }
            }

            return browserProfiles;
        }
        /// <summary>
        /// Accepts "1", and "true" in any case through bool.TryParse. "0", "false", null and any
        /// other text give false.
        /// </summary>
        private static bool IsIniFlagSet(string value)
        {
            return value == "1" || bool.TryParse(value, out bool flag) && flag;
        }

        /// <summary>
        /// All four checks must pass: a non-blank name, an existing folder, a "." anywhere in the
        /// full path (as in abcd.default), and a prefs.js inside the folder.
        /// </summary>
        private bool IsValidProfile(string profileName, string profilePath)
        {
            if (string.IsNullOrWhiteSpace(profileName)) return false;
            if (!ZlpIOHelper.DirectoryExists(profilePath)) return false;

            if (!profilePath.Contains(".")) return false;

            var preferencesFileName = ZlpPathHelper.Combine(profilePath, PreferenceFileName);
            if (!ZlpIOHelper.FileExists(preferencesFileName)) return false;

            // profile ist valid

            return true;
        }

        /// <summary>
        /// For example, "...\Mozilla\Firefox\Profiles" and "...\Profiles\" both become
        /// "...\Mozilla\Firefox\profiles.ini". A path with neither ending simply gets profiles.ini
        /// appended.
        /// </summary>
        private string GetProfileIniPath(string path)
        {
            if (path.ToUpper().EndsWith(_profilesString))
            {
                path = path.Substring(0, path.Length - _profilesString.Length);
            }
            else if (path.ToUpper().EndsWith(_profilesString + "\\"))
            {
                path = path.Substring(0, path.Length - (_profilesString + "\\").Length);
            }


            return ZlpPathHelper.Combine(path, _profilesFileName);
        }

        /// <summary>
        /// Returns the same result as GetAllProfileSettingFiles: one FirefoxSettingFile per valid
        /// profile whose prefs.js loaded.
        /// </summary>
        public IEnumerable<ISettingFile> GetAllSettingFiles()
        {
            return GetAllProfileSettingFiles();
        }

        public IEnumerable<ISettingFile> GetAllProfileSettingFiles()
        {
            List<SettingFile> settingFiles = new List<SettingFile>();

            var allProfiles = GetProfiles();

            foreach (var browserProfile in allProfiles)
            {
                SettingFile profileSettings = GetProfileSettingFile(browserProfile);
                // Profiles whose prefs.js did not load are left out, so this list can be shorter
                // than the profile list.
                if (profileSettings != null)
                {
                    settingFiles.Add(profileSettings);
                }
            }

            return settingFiles;
        }

        private SettingFile GetProfileSettingFile(IProfile browserProfile)
        {
            // A new setting file is built on every call, and its constructor loads prefs.js.
            var preferencesFile = new FirefoxSettingFile(ZlpPathHelper.Combine(browserProfile.FullPath, PreferenceFileName), _log);

            if (preferencesFile.ContentLoaded)
            {
                return preferencesFile;
            }

            return null;
        }

        /// <summary>
        /// Builds a fresh set of setting objects on each call. Three of them act as parents: save
        /// passwords for autofill, anti-phishing for dangerous downloads (which is itself the
        /// parent of the software warning), and tracking protection for its four sub-settings.
        /// </summary>
        public IEnumerable<ISetting> GetAllSettings()
        {
            List<ISetting> settings = new List<ISetting>();
            //all parent settings must be initialized before children

            //Privacy

            var savePasswordsSetting = new FirefoxSavePasswordsSetting(this, _log, null);
            settings.Add(savePasswordsSetting);

            settings.Add(new FirefoxAutofillSetting(this, _log, savePasswordsSetting));

            //Security

            //https://support.mozilla.org/en-US/kb/firefox-phishing-and-malware-protection
            var antiPhishingSetting = new FirefoxAntiPhishingSetting(this, _log, null);
            settings.Add(antiPhishingSetting);

            var dangerDownloadSetting = new FirefoxBlockDangerousDownloadsSetting(this, _log, antiPhishingSetting);
            settings.Add(dangerDownloadSetting);

            settings.Add(new FirefoxWarnAboutSoftwareSetting(this, _log, dangerDownloadSetting));

            settings.Add(new FirefoxDomCookiesSetting(this, _log, null));

            settings.Add(new FirefoxDoNotTrackSetting(this, _log, null));

            settings.Add(new FirefoxReferrerHeaderSetting(this, _log, null));

            settings.Add(new FirefoxSendCrashReportSetting(this, _log, null));

            settings.Add(new FirefoxSendTelemetryDataSetting(this, _log, null));

            var trackingProtectionSetting = new FirefoxTrackingProtectionSetting(this, _log, null);
            settings.Add(trackingProtectionSetting);

            settings.Add(new FirefoxTrackingProtectionCookiesSetting(this, _log, trackingProtectionSetting));

            settings.Add(new FirefoxTrackingProtectionCryptominingSetting(this, _log, trackingProtectionSetting));

            settings.Add(new FirefoxTrackingProtectionFingerprintSetting(this, _log, trackingProtectionSetting));

            settings.Add(new FirefoxTrackingProtectionTrackingContentSetting(this, _log, trackingProtectionSetting));

            // Refresh runs only after the whole list exists, in list order, so each parent is
            // refreshed before its children.
            settings.ForEach(s => s.Refresh());

            return settings;
        }

        public void LaunchBrowser(string args = null)
        {
            // Joins the App Paths folder with "firefox.exe".
            string executablePath = ZlpPathHelper.Combine(GetBrowserInstallPath(), _processName + ".exe");

            // A missing executable is logged, and the method returns without starting anything or
            // throwing.
            if (!File.Exists(executablePath))
            {
                _log?.Error($"Firefox executable not found ({executablePath})");
                return;
            }
            try
            {
                // With UseShellExecute false the executable is started directly. args may be null.
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = executablePath,
                    Arguments = args,
                    UseShellExecute = false
                };

                var aProcess = new Process
                {
                    StartInfo = psi,
                    EnableRaisingEvents = true
                };

                // The process is not waited on. Start failures are logged, not thrown.
                aProcess.Start();
            }
            catch (Exception exception)
            {
                _log?.Error($"Error while starting Firefox process ({executablePath} {args})", exception);
            }
        }

        public void CloseBrowser()
        {
            ProcessChecker.ExitAndKillProcess(_processName, _log);
        }

        public RecommendationService GetRecommendationService()
        {
            return _recommendationService;
        }

        public List<ICleaningStrategy> GetCleaningStrategies()
        {
            return _cleaningStrategies;
        }

        public List<IBackupStrategy> GetBackupStrategies()
        {
            return _backupStrategies;
        }

        private void InitBackupStrategies()
        {
            _backupStrategies = new List<IBackupStrategy>()
            {
                new FirefoxBookmarkBackupStrategy(_log),
                new FirefoxCertificateBackupStrategy(_log),
                new FirefoxCookieBackupStrategy(_log),
                new FirefoxFormdataBackupStrategy(_log),
                new FirefoxSettingBackupStrategy(_log),
                new FirefoxExtensionBackupStrategy(_log)
            };
        }

        private void InitCleaningStrategies()
        {
            _cleaningStrategies = new List<ICleaningStrategy>()
            {
                new FirefoxHistoryCleaningStrategy(this, _log),
                new FirefoxCacheCleaningStrategy(this, _log),
                new FirefoxDownloadlistCleaningStrategy(this, _log),
                new FirefoxDomCookiesCleaningStrategy(this, _log),
                new FirefoxCookiesCleaningStrategy(this, _log, _appSettings),
                new FirefoxPasswordCleaningStrategy(this, _log),
                new FirefoxFormDataCleaningStrategy(this, _log),
                new FirefoxOfflineContentCleaningStrategy(this, _log)
            };
        }

        /// <summary>
        /// Returns true only when every profile's prefs.js has a user-agent override containing the
        /// marker text. A missing override, a missing marker or any read exception gives false.
        /// With no setting files the loop is skipped and the result is true.
        /// </summary>
        public bool IsUserAgentAnonymized()
        {
            foreach (var settingFile in GetAllSettingFiles())
            {
                try
                {
                    var ua = settingFile.ReadStringSetting("general.useragent.override", null);
                    if (ua == null || !ua.Contains("anonymized by Obrotia"))
                    {
                        return false;
                    }
                }
                catch (Exception exception)
                {
                    _log?.Error($"Error while anonymizing browser {GetBrowserType()} #1", exception);
                    return false;
                }
            }

            return true;
        }

        public bool SetUserAgentAnonymized(bool enabled)
        {
            // One string is shared by all profiles: the anonymized agent built from the cached
            // version, a space, and a number from 1000 to Int32.MaxValue - 1. The Random is seeded
            // with the current millisecond, a value from 0 to 999.
            var userAgentAnonymized =
                $"{UserAgentHelper.GetFireFoxAnonymizedString(_version)} " +
                $"{new Random(DateTime.Now.Millisecond).Next(1000, Int32.MaxValue)}";

            // A failed write or removal stops the loop with false, and profiles already handled
            // stay changed. An exception is logged instead, and the loop continues with the next
            // profile.
            foreach (var settingFile in GetAllSettingFiles())
            {
                try
                {
                    if (enabled)
                    {
                        if (!settingFile.WriteStringSetting("general.useragent.override", userAgentAnonymized))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Disabling removes the override through RemoveSetting, which deletes
                        // entries by pattern.
                        if (!settingFile.RemoveSetting("general.useragent.override"))
                        {
                            return false;
                        }
                    }
                }

                catch (Exception exception)
                {
                    _log?.Error($"Error while anonymizing browser {GetBrowserType()} #2", exception);
                }
            }

            // The result comes from rereading every file, so success means the marker check now
            // agrees with enabled.
            return IsUserAgentAnonymized() == enabled;
        }

        /// <summary>
        /// Both members are explicit, so they are reachable only through the interface. They
        /// forward to the helper built in the constructor.
        /// </summary>
        bool IBrowserExtensionInfoProvider.IsExtensionInstalled(string extensionId, bool checkForAllProfiles)
        {
            return _extensionInfoProvider.IsExtensionInstalled(extensionId, checkForAllProfiles);
        }

        bool IBrowserExtensionInfoProvider.IsExtensionActive(string extensionId, bool checkForAllProfiles)
        {
            return _extensionInfoProvider.IsExtensionActive(extensionId, checkForAllProfiles);
        }

        /// <summary>
        /// Returns true as soon as one profile has a sync user name and has not set the prefs
        /// engine to false. An absent engine pref counts as true through its fallback.
        /// </summary>
        public bool IsPreferencesSyncEnabled()
        {
            var allSettingFiles = GetAllProfileSettingFiles();

            foreach (var settingFile in allSettingFiles)
            {
                // user should stay logged in and should have choosen settings to sync
                if (FirefoxPreferencesHelper.GetFirefoxStringSettingValue(settingFile.Content, "services.sync.username", null) != null &&
                    FirefoxPreferencesHelper.GetFirefoxBoolSettingValue(settingFile.Content, "services.sync.engine.prefs", true))
                {
                    return true;
                }
            }

            return false;
        }

        public bool DisablePreferencesSync()
        {
            // Writes false to the prefs sync engine setting in every profile, and returns the
            // helper's result.
            return ProfileSettingHelper.WriteBoolSettingToAllProfileSettingFiles(this, "services.sync.engine.prefs",
                false);
        }
    }
}
