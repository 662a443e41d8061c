/*
 * Names each privacy setting the app manages. BoolSettingBase exposes it as SettingType and passes
 * it to the recommendation service to look up advice.
 */
namespace TorroVia.Core.Enums
{
    public enum SettingType
    {
        AntiPhishing,
        Autofill,
        BlockDangerousDownloads,
        DoNotTrack,
        DomCookies,
        SavePasswords,
        TrackingProtectionTrackingCookies,
        TrackingProtectionCryptomining,
        TrackingProtectionFingerprint,
        WarnAboutSoftware,
        ReferrerHeader,
        SendCrashReport,
        SendTelemetryData,
        TrackingProtection,
        TrackingProtectionTrackingContent
    }
}
