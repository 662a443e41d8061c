/*
 * A bool setting with a recommendation and an enabled flag; Refresh reloads it and SetValue writes
 * it.
 */
using TorroVia.Core.Enums;

namespace TorroVia.Core.Interfaces
{
    public interface ISetting
    {
        SettingType SettingType { get; }
        bool Value { get; }
        bool RecommendedValue { get; }
        bool IsEnabled { get; }
        void Refresh();
        bool SetValue(bool newValue);
    }
}
