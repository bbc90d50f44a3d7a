/*
 * Backs the notifications screen, which has a settings tab with saved notification conditions and
 * a tab with pending scheduled notifications. InitAsync reloads the permission flag and both
 * lists. It runs on first appearance, when a refresh key is passed, after each removal, and
 * through ForceRefresh. A timer task is given this view model in the constructor and removed by
 * type in OnCleanup. Most user actions share InputTransparent as a re-entry guard: it is set
 * before awaiting and cleared afterwards, so a second tap while an action is running is ignored.
 */
using BabySleepTracker.Features.Notifications.Infrastructure;
using BabySleepTracker.Features.Notifications.List.Infrastructure;
using BabySleepTracker.Features.Notifications.List.ViewModels.Items;
using BabySleepTracker.Features.Notifications.Models;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.LocalNotification.Platforms.Shared;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Notifications.List.ViewModels
{
    public sealed class NotificationListViewModel : ViewModelBase
    {
        private int _selectedSegment;
        private bool _isNotificationsAllowed;

        /// <summary>
        /// Skips the reload if another action holds the guard. Runs InitAsync on the main thread
        /// because it replaces bound collections. On an exception it logs the error and releases
        /// the guard, so later refreshes are not blocked forever.
        /// </summary>
        public async Task ForceRefresh()
        {
            try
            {
                if (InputTransparent) return;
                InputTransparent = true;
                await MainThread.InvokeOnMainThreadAsync(InitAsync);
                InputTransparent = false;
            }
            catch (Exception ex)
            {
                LogService.Current.Error(ex);
                InputTransparent = false;
            }
        }
        
        public DateTime LastDate { get; set; }

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // IsInitCompleted is set before the await, so an appearance that happens while the
            // first load is still running does not start a second load. The permission check below
            // runs on every appearance.
            if (navParameters.ContainsKey(ViewModelBase.NeedRefreshDataKey) || !IsInitCompleted)
            {
                IsInitCompleted = true;
                ShowAnimation();
                try
                {
                    await InitAsync();
                }
                finally
                {
                    // The finally block hides the animation even when InitAsync throws. The
                    // exception still propagates, and the permission check is then skipped.
                    HideAnimation();
                }
            }
            
            await CheckNotificationsPermissionAsync();
        }
        
        public override void OnCleanup()
        {
            App.TimerQueue.RemoveTask(typeof(NotificationListTimerTask));
            base.OnCleanup();
        }
        
        private readonly INotificationsFacade _notificationsFacade = DependencyContainer.Current.Resolve<INotificationsFacade>();
        
        public ObservableRangeCollection<NotificationListCellItem> Items { get; } = new ObservableRangeCollection<NotificationListCellItem>();
        public ObservableRangeCollection<NotificationListConditionCellItem> Conditions { get; } = new ObservableRangeCollection<NotificationListConditionCellItem>();
        
        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationListViewModel()
        {
            // Each instance registers its own timer task here, and OnCleanup removes it again.
            App.TimerQueue.AddTask(new NotificationListTimerTask { ViewModel = this });
            
            // The ids 0 and 1 are what OnSelectTab writes into SelectedSegment.
            var tabs = new List<ISelectable<int>> 
            {
                new SelectableItem<int>(0, LocalizedResources.Settings_Title, true)
                {
                    // SelectTabCommand is an expression-bodied property, so every read creates a
                    // new command through CommandHelper.Create. The same holds for the other
                    // command properties.
                    TapCommand = SelectTabCommand
                },
                new SelectableItem<int>(1, LocalizedResources.Notification_Plural)
                {
                    TapCommand = SelectTabCommand
                }                
            };
            UiListHelper.SetFirstAndLast(tabs);

            Tabs = new ObservableCollection<ISelectable<int>>(tabs);
        }
        
        private ICommand SelectTabCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTab);
        
        public ICommand RequestNotificationsPermissionCommand => CommandHelper.Create(OnRequestNotificationsPermission);

        public ICommand AddNotificationCommand => CommandHelper.Create(GoToEditor);
        
        private ICommand ShowNotificationMenuCommand => CommandHelper.Create<NotificationListCellItem>(OnShowNotificationMenu);
        private ICommand ShowConditionMenuCommand => CommandHelper.Create<NotificationListConditionCellItem>(OnShowConditionMenu);
        
        private void OnSelectTab(ISelectable<int> item)
        {
            if (item == null) return;
            if (InputTransparent) return;
            InputTransparent = true;
            
            SelectableHelper.SetSelection(item, Tabs);
            SelectedSegment = item.Id;

            InputTransparent = false;
        }
        
        private async Task OnRequestNotificationsPermission()
        {
            if (InputTransparent) return;
            InputTransparent = true;
            
            // On refusal the flag is cleared and a popup explains that notifications need
            // permission.
            var result = await PermissionHelper.CheckAndRequestNotificationsAsync();
            if (result)
            {
                IsNotificationsAllowed = true;
            }
            else
            {
                IsNotificationsAllowed = false;
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.AllowNotifications_Permission);
            }

            InputTransparent = false;
        }
        
        private async Task GoToEditor()
        {
            if (InputTransparent) return;
            InputTransparent = true;

            // Permission is requested before the editor opens. On refusal, IsNotificationsAllowed
            // is left unchanged here, unlike in OnRequestNotificationsPermission.
            var isNotificationGranted = await PermissionHelper.CheckAndRequestNotificationsAsync();
            if (isNotificationGranted)
            {
                IsNotificationsAllowed = true;
                await Shell.Current.GoToAsync("NotificationsEditorPage");
            }
            else
            {
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.AllowNotifications_Permission);
            }

            InputTransparent = false;
        }
        
        private async Task OnShowNotificationMenu(NotificationListCellItem item)
        {
            if (item == null) return;

            // The popup returns the chosen item's text, which is compared with the localized
            // Remove label to detect a removal.
            var actionString = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(item.Text)
            {
                Items = { new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true) }
            });

            if (actionString == LocalizedResources.Remove_Verb)
            {
                await OnCancelNotification(item);
            }
        }
        
        /// <summary>
        /// Cancels the request by its id, then waits a fixed 2000 ms before re-reading the pending
        /// list through InitAsync.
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
        
        private async Task OnShowConditionMenu(NotificationListConditionCellItem item)
        {
            if (item == null) return;
            if (InputTransparent) return;
            InputTransparent = true;
            
            // The menu title is the plain text of the row's spans, joined from the styled content.
            var actionString = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(item.NotificationContent.ToString())
            {
                Items = { new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true) }
            });

            // Order of removal: delete the stored condition, drop its row, cancel the notification
            // scheduled for it, run the facade's regular and future sleep processing for the
            // cached child's SyncId, and then reload both lists.
            if (actionString == LocalizedResources.Remove_Verb)
            {
                NotificationConditionsHelper.RemoveCondition(item.InnerItem);
                Conditions.Remove(item);
                
                LocalNotificationCenter.Current.Cancel(item.InnerItem.NotificationId);
                
                await _notificationsFacade.ProcessRegularSleepAsync(ChildrenRepository.Cache.SyncId);
                await _notificationsFacade.ProcessFutureSleepAsync(ChildrenRepository.Cache.SyncId);
                
                await InitAsync();
            }

            InputTransparent = false;
        }

        public ObservableCollection<ISelectable<int>> Tabs { get; }
        
        public int SelectedSegment
        {
            get => _selectedSegment;
            set
            {
                // OnPropertyChanged() raises a second change notification for SelectedSegment,
                // even when SetProperty found the value unchanged.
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
        /// True on iOS, and on Android only from version 13.0 up.
        /// </summary>
        public bool IsNotificationStatusVisible => DeviceHelper.IsIos || (DeviceHelper.IsAndroid && VersionHelper.IsEqualOrGreater(13, 0));

        /// <summary>
        /// Only requests with a NotifyTime are listed. One-shot requests whose time has already
        /// passed are dropped. Daily and interval repeats are always kept, because the cell rolls
        /// them forward to their next time. Any other repeat type is skipped.
        /// </summary>
        private async Task InitAsync()
        {
            IsNotificationsAllowed = await PermissionHelper.CheckNotificationsAsync(DependencyService.Get<INotificationsPermission>());

            var notifications = await LocalNotificationCenter.Current.GetPendingNotificationList();
            var items = new List<NotificationListCellItem>();
            foreach (var notification in notifications.Where(x => x.Schedule.NotifyTime.HasValue))
            {
                if (notification.Schedule.RepeatType == NotificationRepeat.No)
                {
                    if (notification.Schedule.NotifyTime!.Value > NodaTimeHelper.Now)
                    {
                        items.Add(new NotificationListCellItem(notification));
                    }
                }
                else if (notification.Schedule.RepeatType == NotificationRepeat.Daily)
                {
                    items.Add(new NotificationListCellItem(notification));
                }
                else if (notification.Schedule.RepeatType == NotificationRepeat.TimeInterval)
                {
                    items.Add(new NotificationListCellItem(notification));
                }
            }
            // Sorting uses the computed next time. For example, a daily 08:00 reminder rolled to
            // tomorrow sorts after a one-shot set for 20:00 today.
            var cellItems = items.OrderBy(x => x.NotifyTime).ToArray();

            foreach (var item in cellItems)
            {
                item.TapCommand = ShowNotificationMenuCommand;
            }
            // First and last flags are set on the sorted array before it replaces the bound
            // collection, so they match the displayed order.
            UiListHelper.SetFirstAndLast(cellItems);
            Items.ReplaceRange(cellItems);

            // Conditions are sorted by sleep type, then starting point, then sleep number.
            var notificationConditions = NotificationConditionsHelper
                .Get()
                .OrderBy(x => x.SleepTime)
                .ThenBy(x => x.StartingPoint)
                .ThenBy(x => x.SleepNumber);
            
            var conditions = new List<NotificationListConditionCellItem>();
            foreach (var dto in notificationConditions)
            {
                var item = new NotificationListConditionCellItem(dto) { TapCommand = ShowConditionMenuCommand };
                conditions.Add(item);
            }
            UiListHelper.SetFirstAndLast(conditions);
            Conditions.ReplaceRange(conditions);
        }
        
        /// <summary>
        /// Runs without the InputTransparent guard. When permission is refused, the popup can
        /// appear on every appearance of the page.
        /// </summary>
        private async Task CheckNotificationsPermissionAsync()
        {
            var result = await PermissionHelper.CheckAndRequestNotificationsAsync();
            if (result)
            {
                IsNotificationsAllowed = true;
            }
            else
            {
                IsNotificationsAllowed = false;
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.AllowNotifications_Permission);   
            }
        }
    }
}
