/*
 * Turns the two Android widgets, the sleep widget and the events widget, on and off, and offers
 * each once after a record is added. Turning one on needs the version with the widget and the
 * notification permission. After a change the widgets are stopped and, while either is on,
 * started again, so the running ones match the settings.
 */
using System;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class WidgetHelper
{
    public static Task EnableDisableSleepWidgetAsync() =>
        EnableDisableAsync(WidgetPreferences.IsCustomNotificationEnabled,
            x => WidgetPreferences.IsCustomNotificationEnabled = x);

    public static Task EnableDisableEventsWidgetAsync() =>
        EnableDisableAsync(WidgetPreferences.Widget_IsEventsNotificationEnabled,
            x => WidgetPreferences.Widget_IsEventsNotificationEnabled = x);

    /// <summary>
    /// The sleep widget, offered after a sleep is saved.
    /// </summary>
    public static Task SuggestEnableWidgetAsync()
    {
        if (WidgetPreferences.IsCustomNotificationEnabled || WidgetPreferences.IsCustomNotificationHelloFired)
        {
            return Task.CompletedTask;
        }

        return SuggestAsync(() => WidgetPreferences.IsCustomNotificationHelloFired = true, EnableDisableSleepWidgetAsync);
    }

    /// <summary>
    /// The events widget, offered after an event is added.
    /// </summary>
    public static Task SuggestEnableWidgetAsync2()
    {
        if (WidgetPreferences.Widget_IsEventsNotificationEnabled || WidgetPreferences.Widget_IsEventsNotificationHelloFired)
        {
            return Task.CompletedTask;
        }

        return SuggestAsync(() => WidgetPreferences.Widget_IsEventsNotificationHelloFired = true, EnableDisableEventsWidgetAsync);
    }

    /// <summary>
    /// Asked once: the hello flag is set whatever the answer.
    /// </summary>
    private static async Task SuggestAsync(Action setHelloFired, Func<Task> enable)
    {
        if (!DeviceHelper.IsAndroid || !AppFeatures.IsWidgetVersion)
        {
            return;
        }

        setHelloFired();
        if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Widget, LocalizedResources.Settings_Widget_ShowWidget))
        {
            await enable();
        }
    }

    private static async Task EnableDisableAsync(bool isEnabled, Action<bool> setEnabled)
    {
        if (!isEnabled)
        {
            if (!AppFeatures.IsWidgetVersion)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.AppFeature_AvailableInStatsWidgetVersion);
                return;
            }

            if (!await PermissionHelper.CheckAndRequestNotificationsAsync())
            {
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.AllowNotifications_Permission);
                return;
            }
        }

        setEnabled(!isEnabled);

        EventAggregator.SendMessage(new AndroidWidgetStopMessage());
        if (WidgetPreferences.IsCustomNotificationEnabled || WidgetPreferences.Widget_IsEventsNotificationEnabled)
        {
            EventAggregator.SendMessage(new AndroidWidgetStartMessage());
        }
    }
}
