/*
 * Answers extension questions for one profile by querying its extensions.json with a JSONPath
 * filter on the addon id. The template is filled with an id and a field, so id x with field active
 * becomes $.addons[?(@.id == 'x')].active. An extension counts as active only when that bool reads
 * true, with false as the fallback. It counts as installed when its installDate reads back
 * non-blank.
 */
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;
using ZetaLongPaths;

namespace TorroVia.Firefox.Models
{
    internal class FirefoxProfileExtensionInfoProvider : IExtensionInfoProvider
    {
        private readonly ICytaLin _log;
        private readonly ISettingFile _extensions;
        private readonly string _settingPathTemplate;

        public FirefoxProfileExtensionInfoProvider(string profilePath, ICytaLin log)
        {
            _log = log;
            _extensions = new JsonSettingFile(ZlpPathHelper.Combine(profilePath, "extensions.json"), _log);
            _settingPathTemplate = "$.addons[?(@.id == '{0}')].{1}";
        }

        bool IExtensionInfoProvider.IsExtensionActive(string extensionId)
        {
            return _extensions.ReadBoolSetting(string.Format(_settingPathTemplate, extensionId, "active"), false);
        }

        bool IExtensionInfoProvider.IsExtensionInstalled(string extensionId)
        {
            return !string.IsNullOrWhiteSpace(_extensions.ReadStringSetting(string.Format(_settingPathTemplate, extensionId, "installDate"), string.Empty));
        }
    }
}
