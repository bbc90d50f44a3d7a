/*
 * Holds notification settings in Xamarin.Essentials.Preferences: a JSON string of conditions, a
 * stored int id, and interval strings for day sleep, night sleep and future sleep. Five fixed
 * notification ids sit beside them as constant-valued properties that are never persisted. As a
 * static class outside PreferencesBase, its setters call no update hook and it offers no
 * dictionary export.
 */
using BabySleepTracker.Features.Notifications.Models;
using BabySleepTracker.Infrastructure.Helpers;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

public static class NotificationsPreferences
{
    public static string NotificationConditions
    {
        // The default is serialized from an empty NotificationCondition list on every read, even
        // when a stored value exists, because C# evaluates the argument before Get runs.
        get => Xamarin.Essentials.Preferences.Get(nameof(NotificationConditions), JsonHelper.Serialize(new List<NotificationCondition>()));
        set => Xamarin.Essentials.Preferences.Set(nameof(NotificationConditions), value);
    }

    public static int NotificationId
    {
        // Reads as 1 while unset; the setter stores whatever int it is given.
        get => Xamarin.Essentials.Preferences.Get(nameof(NotificationId), 1);
        set => Xamarin.Essentials.Preferences.Set(nameof(NotificationId), value);
    }

    public static string Notifications_AfterDaySleepStart_Interval
    {
        // Intervals are kept as text, and the day and night ones default to "00:00".
        get => Xamarin.Essentials.Preferences.Get(nameof(Notifications_AfterDaySleepStart_Interval), "00:00");
        set => Xamarin.Essentials.Preferences.Set(nameof(Notifications_AfterDaySleepStart_Interval), value);
    }

    public static string Notifications_AfterDaySleepEnd_Interval
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(Notifications_AfterDaySleepEnd_Interval), "00:00");
        set => Xamarin.Essentials.Preferences.Set(nameof(Notifications_AfterDaySleepEnd_Interval), value);
    }

    /// <summary>
    /// These ids are fixed values from 10000 to 10004, returned on each access and never read from
    /// or written to Preferences.
    /// </summary>
    public static int DaySleepStartNotification_Id => 10000;
    public static int DaySleepEndNotification_Id => 10001;

    public static string Notifications_AfterNightSleepStart_Interval
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(Notifications_AfterNightSleepStart_Interval), "00:00");
        set => Xamarin.Essentials.Preferences.Set(nameof(Notifications_AfterNightSleepStart_Interval), value);
    }

    public static string Notifications_AfterNightSleepEnd_Interval
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(Notifications_AfterNightSleepEnd_Interval), "00:00");
        set => Xamarin.Essentials.Preferences.Set(nameof(Notifications_AfterNightSleepEnd_Interval), value);
    }

    public static int NightSleepStartNotification_Id => 10002;
    public static int NightSleepEndNotification_Id => 10003;

    public static string Notifications_BeforeFutureSleepStart_Interval
    {
        // Defaults to "00:10", unlike the "00:00" defaults of the day and night intervals.
        get => Xamarin.Essentials.Preferences.Get(nameof(Notifications_BeforeFutureSleepStart_Interval), "00:10");
        set => Xamarin.Essentials.Preferences.Set(nameof(Notifications_BeforeFutureSleepStart_Interval), value);
    }

    public static int Notifications_FutureSleepStartId => 10004;

    public static string Notifications_LastIntervalInput
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(Notifications_LastIntervalInput), "01:00");
        set => Xamarin.Essentials.Preferences.Set(nameof(Notifications_LastIntervalInput), value);
    }
}
