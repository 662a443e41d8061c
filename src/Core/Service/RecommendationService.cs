/*
 * Keeps per-setting-type overrides for recommended values. GetRecommendation returns the override
 * when one was set, and otherwise the value the caller passes in.
 */
using System.Collections.Generic;
using TorroVia.Core.Enums;

namespace TorroVia.Core.Service
{
    public class RecommendationService
    {
        private readonly Dictionary<SettingType, bool> _recommendations = new Dictionary<SettingType, bool>();

        public void SetRecommendation(SettingType settingType, bool recommendedValue)
        {
            // Setting the same type again replaces the earlier override.
            _recommendations[settingType] = recommendedValue;
        }

        public bool GetRecommendation(SettingType settingType, bool recommendedValue)
        {
            return _recommendations.TryGetValue(settingType, out var value) ? value : recommendedValue;
        }
    }
}
