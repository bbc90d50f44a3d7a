using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class AppFeatures
{
    public static bool WithEvents =>
        IsNotRuStore && EventPreferences.ShowSleepEvents;

    public static bool WithReports =>
        IsNotRuStore;

    public static bool WithNorms =>
        IsNotRuStore;

    public static bool WithNotes =>
        IsNotRuStore;

    public static bool WithBilling =>
        IsNotRuStore;

    public static bool WithSubscriptionManagement =>
        IsNotRuStore;

    public static bool WithPlanning =>
        IsNotRuStore && AppPreferences.WithSleepPlanning;

    public static bool WithNotifications =>
        IsNotRuStore;

    public static bool WithAdvisers =>
        LanguagePreferences.SelectedLanguage switch
        {
            "ru" => true,
            "uk" => true,
            _ => false,
        };

    public static bool WithCloudTips =>
        LanguagePreferences.SelectedLanguage == "ru" &&
        AppPreferences.StoreForPublish != default(StoreEnum);

    public static bool WithSocials =>
        LanguagePreferences.SelectedLanguage switch
        {
            "ru" => true,
            "uk" => true,
            _ => false,
        };

    public static bool WithPlaces => AppPreferences.ShowSleepPlaces && IsNotRuStore;

    public static bool WithTags => AppPreferences.ShowTags && IsNotRuStore;

    public static bool WithExportStats => IsNotRuStore;

    public static bool IsRuStore => AppPreferences.StoreForPublish == StoreEnum.RuStore;

    public static bool IsNotRuStore => AppPreferences.StoreForPublish != StoreEnum.RuStore;
        
    #region """Billing""

    public static bool IsFreeVersion =>
        IsNotRuStore && BillingPreferences.Billing_BillingState == BillingTypeEnum.None;

    public static bool IsPaidVersion =>
        IsNotRuStore && BillingPreferences.Billing_BillingState != BillingTypeEnum.None;

    public static bool IsWidgetVersion
    {
        get
        {
            if (DeviceHelper.IsIos)
            {
                return !VersionHelper.IsEqualOrGreater(18, 0) && !IsFreeVersion;
            }
            else
            {
                return IsNotRuStore && 
                    BillingPreferences.Billing_BillingState is
                       BillingTypeEnum.StatsWidgetSubscription or
                       BillingTypeEnum.Full;
            }
        }
    }

    public static bool IsFullVersion =>
        BillingPreferences.Billing_BillingState == BillingTypeEnum.Full;

    #endregion

    #region """Sync""

    public static bool CanSyncOnStart =>
        IsPaidVersion &&
        SyncPreferences.Sync_SyncAutomation == SyncAutomationTypeEnum.Auto &&
        SyncPreferences.Sync_SyncOnStartAllowed;

    public static bool CanSyncOnClose =>
        IsPaidVersion &&
        SyncPreferences.Sync_SyncAutomation == SyncAutomationTypeEnum.Auto &&
        SyncPreferences.Sync_SyncOnMinimizeAllowed;

    public static bool CanSyncInBackground =>
        IsPaidVersion &&
        SyncPreferences.Sync_SyncAutomation == SyncAutomationTypeEnum.Auto &&
        SyncPreferences.Sync_SyncInBackgroundAllowed;

    #endregion

    public static bool WithBackgroundTimer =>
        WidgetPreferences.Widget_IsEventsNotificationEnabled || WidgetPreferences.IsCustomNotificationEnabled;
}
