/*
 * Base for on/off settings kept in every profile setting file. Refresh takes the combined value
 * from ProfileSettingHelper and sets IsEnabled from the parent setting's Value. SetValue writes
 * through the same helper and then refreshes. Value and IsEnabled stay false until Refresh is
 * first called, and subclasses override ReadCurrentValue and WriteNewValue to store other kinds of
 * value.
 */
using CytaLin.Commons.Interfaces;
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models
{
    public abstract class BoolSettingBase : ISetting
    {
        protected readonly IBrowser _browser;
        protected readonly ICytaLin _log;
        protected readonly string _settingName;
        private readonly ISetting _parentSetting;
        private readonly bool _recommendedValue;

        protected BoolSettingBase(IBrowser browser, ISetting parentSetting, ICytaLin log, SettingType settingType,
            string settingName, bool recommendedValue)
        {
            _browser = browser;
            _parentSetting = parentSetting;
            _log = log;
            SettingType = settingType;
            _settingName = settingName;
            _recommendedValue = recommendedValue;
        }

        public SettingType SettingType { get; }
        public bool Value { get; private set; }
        /// <summary>
        /// This is evaluated on every access, so a changed answer from the recommendation service
        /// shows without a Refresh.
        /// </summary>
        public bool RecommendedValue => GetRecommendation(_recommendedValue);
        public bool IsEnabled { get; private set; }

        public void Refresh()
        {
            Value = ReadCurrentValue();
            // This uses the parent's last refreshed Value, so the parent should be refreshed
            // first.
            IsEnabled = _parentSetting == null || _parentSetting.Value;
        }

        public bool SetValue(bool newValue)
        {
            var written = WriteNewValue(newValue);
            // Refresh runs even after a failed write, so Value shows what the files hold rather
            // than what was asked.
            Refresh();
            return written;
        }

        // The contrary of the recommendation where no profile setting file is loaded.
        protected virtual bool ReadCurrentValue()
        {
            // A profile without the setting counts as the constructor's recommended value. Two
            // profiles reading true and false combine to false.
            return ProfileSettingHelper.GetBoolSettingValueFromAllProfileSettingFiles(_browser, _settingName,
                _recommendedValue) ?? !RecommendedValue;
        }

        protected virtual bool WriteNewValue(bool newValue)
        {
            return ProfileSettingHelper.WriteBoolSettingToAllProfileSettingFiles(_browser, _settingName, newValue);
        }

        // fallbackValue only where the browser has no RecommendationService.
        protected bool GetRecommendation(bool fallbackValue)
        {
            var recommendationService = _browser.GetRecommendationService();
            return recommendationService == null
                ? fallbackValue
                : recommendationService.GetRecommendation(SettingType, _recommendedValue);
        }
    }
}
