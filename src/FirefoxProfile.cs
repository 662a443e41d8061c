/*
 * Holds one discovered profile: its name, its folder, and the Default and IsRelative flags from
 * profiles.ini. The constructor also creates a cookie provider and an extension provider from the
 * same folder path. The explicit IExtensionInfoProvider members forward to that extension
 * provider. Both providers keep the path they received at construction, so later changes to
 * FullPath do not move them.
 */
using TorroVia.Core;
using TorroVia.Core.Interfaces;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Firefox.Models
{
    public class FirefoxProfile : IProfile, IExtensionInfoProvider
    {
        public string Name { get; set; }
        public string FullPath { get; set; }
        public bool IsDefault { get; set; }
        public bool IsRelative { get; set; }

        public ICookieInformationProvider CookieProvider { get; }

        public FirefoxProfile(string name, string fullPath, bool isDefault, bool isRelative, ICytaLin log)
        {
            Name = name;
            FullPath = fullPath;
            IsDefault = isDefault;
            IsRelative = isRelative;

            CookieProvider = new FirefoxProfileCookieProvider(fullPath, log);

            _extensionInfoProvider = new FirefoxProfileExtensionInfoProvider(fullPath, log);
        }

        private readonly IExtensionInfoProvider _extensionInfoProvider;

        bool IExtensionInfoProvider.IsExtensionInstalled(string extensionId)
        {
            return _extensionInfoProvider.IsExtensionInstalled(extensionId);
        }

        bool IExtensionInfoProvider.IsExtensionActive(string extensionId)
        {
            return _extensionInfoProvider.IsExtensionActive(extensionId);
        }
    }
}
