/*
 * Backs a two-tab screen that lists pending scheduled local notifications and edits four delay
 * settings kept in notification preferences. InitAsync reads the permission state and the pending
 * requests from the notification plugin, keeps only timed ones, wraps them in cell items sorted by
 * next fire time, attaches the menu command and publishes whether the list is non-empty. It runs
 * on first appearance or when a refresh key is passed, after each cancel, and on every app timer
 * tick through ForceRefresh, which the constructor subscribes and OnCleanup unsubscribes. Several
 * handlers, and ForceRefresh, check and set InputTransparent as a busy flag, returning at once
 * while it is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Notifications.List.ViewModels.Items;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Resources;
using Plugin.LocalNotification;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Notifications.List.ViewModels
{
    public sealed class NotificationListViewModel :
        ViewModelBase,
        ITimerUpdatable
    {
        private int _selectedSegment;
        private bool _isNotificationsAllowed;

        /// <summary>
        /// Being async void, nothing awaits this method, so every exception is caught and logged
        /// here. A tick that arrives while the busy flag is set is dropped, not queued.
        /// </summary>
        public async void ForceRefresh()
        {
            try
            {
                if (InputTransparent)
                {
                    return;
                }
                InputTransparent = true;

                try
                {
                    // InitAsync runs on the main thread, where it replaces the bound Items
                    // collection.
                    await MainThread.InvokeOnMainThreadAsync(() => InitAsync());
                }
                finally
                {
                    // Cleared in finally so a failing refresh does not leave the screen blocked.
                    InputTransparent = false;
                }
            }
            catch (Exception ex)
            {
                LogService.Current.Error(ex);
            }
        }

        public DateTime LastDate { get; set; }

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // IsInitCompleted is set before the load awaits, so an appearance during the load does
            // not start a second one.
            if (navParameters.ContainsKey(ViewModelBase.NeedRefreshDataKey)
                || !IsInitCompleted)
            {
                IsInitCompleted = true;
                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }

            // Runs on every appearance, and may request permission and show the refusal popup each
            // time.
            await CheckNotificationsPermissionAsync();
        }

        public override void OnCleanup()
        {
            // Stops timer ticks from calling ForceRefresh once the view model is cleaned up.
            EventAggregator.Unsubscribe<AppTimerTickMessage>(this);
            base.OnCleanup();
        }

        public NotificationListViewModel()
        {
            // If Application.Current is not an App, the null-conditional yields null, the
            // comparison with false fails and registration is skipped.
            if ((Application.Current as App)?.ViewModels.Contains(this) == false)
            {
                (Application.Current as App)?.ViewModels.Add(this);
            }

            EventAggregator.Subscribe<AppTimerTickMessage>(this, ForceRefresh);

            // Tab 0, the notification list, starts selected; tab 1 is settings. Both route taps to
            // SelectTabCommand.
            var tabs = new List<ISelectable<int>>
                             {
                                 new SelectableItem<int>(0, LocalizedResources.Notification_Plural, true)
                                 {
                                     TapCommand = SelectTabCommand
                                 },
                                 new SelectableItem<int>(1, LocalizedResources.Settings_Title)
                                    {
                                        TapCommand = SelectTabCommand
                                    }
                             };
            UiListHelper.SetFirstAndLast(tabs);
            Tabs = new ObservableCollection<ISelectable<int>>(tabs);
        }

        /// <summary>
        /// Each command property is expression-bodied, so CommandHelper.Create runs again on every
        /// read.
        /// </summary>
        public ICommand ShowTrialMessageCommand =>
            CommandHelper.Create(OnShowTrialMessage);

        private ICommand SelectTabCommand =>
            CommandHelper.Create<ISelectable<int>>(OnSelectTab);

        public ICommand RequestNotificationsPermissionCommand =>
            CommandHelper.Create(OnRequestNotificationsPermission);

        public ICommand ResetDaySleepStartIntervalCommand =>
            CommandHelper.Create(OnResetDaySleepStartInterval);

        public ICommand ResetDaySleepEndIntervalCommand =>
            CommandHelper.Create(OnResetDaySleepEndInterval);

        public ICommand ResetNightSleepStartIntervalCommand =>
            CommandHelper.Create(OnResetNightSleepStartInterval);

        public ICommand ResetNightSleepEndIntervalCommand =>
            CommandHelper.Create(OnResetNightSleepEndInterval);

        public ICommand AddNotificationCommand =>
            CommandHelper.Create(GoToEditor);

        private ICommand ShowNotificationMenuCommand =>
            CommandHelper.Create<NotificationListCellItem>(OnShowNotificationMenu);

        public ICommand CancelAllNotificationsCommand =>
            CommandHelper.Create(OnCancelAllNotifications);

        /// <summary>
        /// Does nothing in the full version; otherwise shows the trial notice under the busy flag.
        /// </summary>
        private async Task OnShowTrialMessage()
        {
            if (IsFullVersion)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }
            InputTransparent = true;

            await PopupManager.ShowInformationAsync(
                LocalizedResources.Warning,
                LocalizedResources.Trial_Common);

            InputTransparent = false;
        }

        private void OnSelectTab(ISelectable<int> item)
        {
            if (item == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }
            InputTransparent = true;

            // Selection is updated in Tabs before SelectedSegment takes the tapped id, 0 or 1 for
            // the tabs built in the constructor.
            SelectableHelper.SetSelection(item, Tabs);

            SelectedSegment = item.Id;

            InputTransparent = false;
        }

        /// <summary>
        /// Explicit request from the user; the outcome is stored in IsNotificationsAllowed, and a
        /// refusal also shows the no-permission popup.
        /// </summary>
        private async Task OnRequestNotificationsPermission()
        {
            if (InputTransparent)
            {
                return;
            }
            InputTransparent = true;

            if (await PermissionHelper.CheckAndRequestNotificationsAsync())
            {
                IsNotificationsAllowed = true;
            }
            else
            {
                IsNotificationsAllowed = false;

                await PopupManager.ShowNoPermissionPopupAsync(
                                        LocalizedResources.AllowNotifications_Permission);
            }

            InputTransparent = false;
        }

        private void OnResetDaySleepStartInterval()
        {
            // Zero goes through the property setter, so the stored preference string is replaced
            // and a change is raised; the other three resets work the same way.
            DaySleepStartInterval = TimeSpan.Zero;
        }

        private void OnResetDaySleepEndInterval()
        {
            DaySleepEndInterval = TimeSpan.Zero;
        }

        private void OnResetNightSleepStartInterval()
        {
            NightSleepStartInterval = TimeSpan.Zero;
        }

        private void OnResetNightSleepEndInterval()
        {
            NightSleepEndInterval = TimeSpan.Zero;
        }

        /// <summary>
        /// Navigates to the editor route only once permission is granted; on refusal it shows the
        /// popup but, unlike the explicit request handler, leaves IsNotificationsAllowed unchanged.
        /// </summary>
        private async Task GoToEditor()
        {
            if (InputTransparent)
            {
                return;
            }
            InputTransparent = true;
            if (await PermissionHelper.CheckAndRequestNotificationsAsync())
            {
                IsNotificationsAllowed = true;
                await Shell.Current.GoToAsync("NotificationsEditorPage");
            }
            else
            {
                await PopupManager.ShowNoPermissionPopupAsync(
                    LocalizedResources.AllowNotifications_Permission);
            }
            InputTransparent = false;
        }

        private async Task OnShowNotificationMenu(NotificationListCellItem item)
        {
            if (item == null)
            {
                return;
            }

            // The menu is titled with the cell's DateString and holds a single remove entry; the
            // choice is matched by its localized text.
            var menuItems = new ContextMenuPopupConfig(item.DateString)
                            {
                                Items =
                                {
                                    new ContextMenuSelectableItem(LocalizedResources.Common_Remove, true)
                                }
                            };
            var result = await PopupManager.ShowActionSheetAsync(menuItems);

            if (result == LocalizedResources.Common_Remove)
            {
                await OnCancelNotification(item);
            }
        }

        /// <summary>
        /// Closes open popups, cancels the plugin notification by id, then reloads the list after a
        /// fixed 2000 ms delay, with the loading animation shown throughout.
        /// </summary>
        private async Task OnCancelNotification(NotificationListCellItem notificationList)
        {
            await PopupManager.ClosePopupsAsync();

            ShowAnimation();

            LocalNotificationCenter.Current.Cancel(notificationList.NotificationId);
            await Task.Delay(2000);

            await InitAsync();
            HideAnimation();
        }

        private async Task OnCancelAllNotifications()
        {
            // The busy flag is checked but not set here; the animation stays up around the
            // confirmation and is hidden whether or not the user confirms.
            if (InputTransparent)
            {
                return;
            }
            ShowAnimation();

            var confirmed = await PopupManager.ShowConfirmationAsync(
                                LocalizedResources.Warning,
                                LocalizedResources.NotificationList_CancelAll_Question);
            if (confirmed)
            {
                // After cancelling everything the reload sends a toolbar message with false, since
                // the list is then empty.
                LocalNotificationCenter.Current.CancelAll();
                await Task.Delay(2000);
                await InitAsync();
            }
            HideAnimation();
        }

        public bool IsFullVersion => AppFeatureHelper.IsFullVersion;

        public ObservableCollection<ISelectable<int>> Tabs { get; }

        public int SelectedSegment
        {
            get => _selectedSegment;
            // OnPropertyChanged is called unconditionally after SetProperty, so a notification is
            // raised even when the value is unchanged.
            set
            {
                SetProperty(ref _selectedSegment, value);
                OnPropertyChanged();
            }
        }

        public bool IsNotificationsAllowed
        {
            get => _isNotificationsAllowed;
            private set => SetProperty(ref _isNotificationsAllowed, value);
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||: true on iOS, or on Android at version 13.0 or later.
        /// </summary>
        public bool IsNotificationStatusVisible =>
            DeviceHelper.IsIos ||
            DeviceHelper.IsAndroid && VersionHelper.IsEqualOrGreater(13, 0);

        /// <summary>
        /// Starts as an empty collection so bindings never see null; InitAsync replaces the whole
        /// collection instead of editing it.
        /// </summary>
        private ObservableCollection<NotificationListCellItem> _items =
            new ObservableCollection<NotificationListCellItem>();

        public ObservableCollection<NotificationListCellItem> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        /// <summary>
        /// No backing field: each get parses the preference string with FromString, and each set
        /// stores ToSumString and raises a change.
        /// </summary>
        public TimeSpan DaySleepStartInterval
        {
            get => NotificationsPreferences.Notifications_AfterDaySleepStart_Interval.FromString();
            set
            {
                NotificationsPreferences.Notifications_AfterDaySleepStart_Interval = value.ToSumString();
                OnPropertyChanged();
            }
        }

        public TimeSpan DaySleepEndInterval
        {
            get => NotificationsPreferences.Notifications_AfterDaySleepEnd_Interval.FromString();
            set
            {
                NotificationsPreferences.Notifications_AfterDaySleepEnd_Interval = value.ToSumString();
                OnPropertyChanged();
            }
        }

        public TimeSpan NightSleepStartInterval
        {
            get => NotificationsPreferences.Notifications_AfterNightSleepStart_Interval.FromString();
            set
            {
                NotificationsPreferences.Notifications_AfterNightSleepStart_Interval = value.ToSumString();
                OnPropertyChanged();
            }
        }

        public TimeSpan NightSleepEndInterval
        {
            get => NotificationsPreferences.Notifications_AfterNightSleepEnd_Interval.FromString();
            set
            {
                NotificationsPreferences.Notifications_AfterNightSleepEnd_Interval = value.ToSumString();
                OnPropertyChanged();
            }
        }

        private async Task InitAsync()
        {
            // Only checks the current state through the dependency-service permission
            // implementation; it never prompts.
            IsNotificationsAllowed = await PermissionHelper.CheckNotificationsAsync(
                                         DependencyService.Get<IAllowNotificationsPermission>());

            var nativeNotifications = await LocalNotificationCenter.Current.GetPendingNotificationList();

            var notifications = new List<NotificationListCellItem>();
            // Requests without a notify time are skipped entirely, matching the cell item's early
            // return.
            foreach (var notification in nativeNotifications.Where(x => x.Schedule.NotifyTime.HasValue))
            {
                // One-off requests are kept only while still in the future; daily and interval
                // repeats are always kept; any other repeat type is dropped.
                if (notification.Schedule.RepeatType == NotificationRepeat.No
                    && notification.Schedule.NotifyTime.Value > NodaTimeHelper.Now)
                {
                    notifications.Add(new NotificationListCellItem(notification));
                }
                else if (notification.Schedule.RepeatType == NotificationRepeat.Daily)
                {
                    notifications.Add(new NotificationListCellItem(notification));
                }
                else if (notification.Schedule.RepeatType == NotificationRepeat.TimeInterval)
                {
                    notifications.Add(new NotificationListCellItem(notification));
                }
            }

            // Sorted by the computed next fire time, so a daily 07:00 request firing tomorrow
            // comes after a one-off for 21:00 today.
            var items = notifications.OrderBy(x => x.NotifyTime).ToArray();
            foreach (var item in items)
            {
                item.TapCommand = ShowNotificationMenuCommand;
            }
            // First and last flags are set on the sorted array before it is wrapped, so they match
            // display order.
            UiListHelper.SetFirstAndLast(items);
            Items = new ObservableCollection<NotificationListCellItem>(items);
            // Tells the toolbar whether there is anything to show, for instance whether cancel-all
            // has anything to act on.
            EventAggregator.SendMessage(new NotificationListToolbarUpdateMessage(Items.Any()));
        }

        /// <summary>
        /// Unlike InitAsync, this may prompt for permission and shows the refusal popup when it is
        /// denied.
        /// </summary>
        private async Task CheckNotificationsPermissionAsync()
        {
            if (await PermissionHelper.CheckAndRequestNotificationsAsync())
            {
                IsNotificationsAllowed = true;
            }
            else
            {
                IsNotificationsAllowed = false;

                await PopupManager.ShowNoPermissionPopupAsync(
                                        LocalizedResources.AllowNotifications_Permission);
            }
        }

        protected override void OnOrientationChanged()
        {
            // Passes the current Items to the orientation helper before the base handling runs.
            SupportOrientationHelper.RaiseOrientationChange(Items);
            base.OnOrientationChanged();
        }
    }
}
