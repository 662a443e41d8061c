/*
 * Maps an on/off setting onto an integer preference, with one value for enabled and one for
 * disabled. The base's recommended bool is true when the recommended integer equals the enabled
 * one.
 */
using CytaLin.Commons.Interfaces;
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models
{
    public abstract class IntSettingBase : BoolSettingBase
    {
        private readonly int _recommendedValue;
        private readonly int _enabledValue;
        private readonly int _disabledValue;

        protected IntSettingBase(IBrowser browser, ISetting parentSetting, ICytaLin log, SettingType settingType,
            string settingName, int recommendedValue, int enabledValue, int disabledValue)
            : base(browser, parentSetting, log, settingType, settingName, recommendedValue == enabledValue)
        {
            _recommendedValue = recommendedValue;
            _enabledValue = enabledValue;
            _disabledValue = disabledValue;
        }

        protected override bool ReadCurrentValue()
        {
            // A profile without the setting reads as the recommended integer. Any value other than
            // the enabled one reads as off; for example, with enabled 1 and disabled 0, a value of
            // 2 reads as off.
            return ProfileSettingHelper.AllProfileSettingFilesMatch(_browser,
                       file => file.ReadIntSetting(_settingName, _recommendedValue) == _enabledValue) ??
                   !RecommendedValue;
        }

        protected override bool WriteNewValue(bool newValue)
        {
            return ProfileSettingHelper.WriteToAllProfileSettingFiles(_browser,
                file => file.WriteIntSetting(_settingName, newValue ? _enabledValue : _disabledValue));
        }
    }
}
