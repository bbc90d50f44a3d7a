/*
 * Backs the widget settings screen. It lets the user choose up to five sleep statistics and up to
 * two event categories for the sleep and events widget notifications, stores those choices in
 * WidgetPreferences, and sends event-aggregator messages so the widgets redraw. It also shows the
 * notification-permission, exact-alarm and battery-optimization status. OnAppearingAsync runs
 * InitAsync, which loads the sleep-stat definitions once and rebuilds both selected lists from
 * preferences. The add and remove handlers change those lists and write them back.
 * InputTransparent serves as a busy flag that stops a second tap from starting overlapping work.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using DependencyService = Xamarin.Forms.DependencyService;

namespace BabySleepTracker.Features.Settings.SettingsWidget
{
    /// <summary>
    /// Implements IUpdatable and adds itself to the app's Updatables list, so the public
    /// ForceRefresh can reload the screen from outside.
    /// </summary>
    public sealed class SettingsWidgetViewModel
        : ViewModelBase,
            IUpdatable
    {
        #region Fields

        /// <summary>
        /// Stays null until the first InitAsync and is never reloaded after that.
        /// GetSleepStatsSelectionList enumerates it, so it must be loaded before that method runs.
        /// </summary>
        private IReadOnlyCollection<SleepStatsDto> _sleepListSettingsCache;
        private readonly ISleepStatsRepository _sleepStatsRepository;
        /// <summary>
        /// Backing field for CanUseNotifications. It is set from the permission check in InitAsync
        /// and from the explicit permission request.
        /// </summary>
        private bool _canUseNotifications;

        #endregion

        #region Constructor

        public SettingsWidgetViewModel()
        {
            // The Contains check keeps the same instance from being registered twice.
            if (Application.Current is App app && app.Updatables.Contains(this) == false)
            {
                app.Updatables.Add(this);
            }

            _sleepStatsRepository = DependencyContainer.Current.Resolve<ISleepStatsRepository>();

            // Tab ids 0 and 1 match the indexes that IsSleepsVisible and IsEventsVisible read.
            // Adding or reordering tabs changes what those properties report. The sleeps tab
            // starts selected.
            List<ISelectable<int>> tabs =
            [
                new SelectableItem<int>(0, LocalizedResources.Sleeps, true)
                {
                    // SelectTabCommand is expression-bodied, so each tab receives its own newly
                    // created command instance.
                    TapCommand = SelectTabCommand
                },
                new SelectableItem<int>(1, LocalizedResources.Events)
                {
                    TapCommand = SelectTabCommand
                }
            ];

            UiListHelper.SetFirstAndLast(tabs);

            Tabs = [.. tabs];
        }

        #endregion

        #region Overrides

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Work runs on the first appearance, or when the navigation parameters carry
            // NeedRefreshDataKey. GoToExactAlarmSettingsCommand also clears IsInitCompleted, so
            // returning from system settings reloads the status.
            if (IsInitCompleted == false || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                ShowAnimation();

                await InitAsync();

                HideAnimation();

                // Set only after InitAsync completes. A later appearance before that point will
                // try to initialise again.
                IsInitCompleted = true;
            }
        }

        #endregion

        #region Properties

        public ObservableRangeCollection<ISelectable<string>> SelectedSleepStats { get; } = [];

        public ObservableRangeCollection<ISelectable<string>> SelectedWidgetCategories { get; } = [];

        #region Selection

        public ObservableCollection<ISelectable<int>> Tabs { get; }

        /// <summary>
        /// Reads selection straight from the tab item. OnSelectTab must raise the change, because
        /// nothing else notifies the view.
        /// </summary>
        public bool IsSleepsVisible => Tabs[0].IsSelected;

        public bool IsEventsVisible => Tabs[1].IsSelected;

        #endregion

        /// <summary>
        /// Visible only when VersionHelper reports version 13.0 or higher.
        /// </summary>
        public bool IsNotificationStatusVisible => VersionHelper.IsEqualOrGreater(13, 0);

        public bool CanUseNotifications
        {
            get => _canUseNotifications;
            private set => SetProperty(ref _canUseNotifications, value);
        }

        public bool IsExactAlarmStatusVisible => VersionHelper.IsEqualOrGreater(13, 0);

        /// <summary>
        /// Queried from the platform service on every read. InitAsync raises PropertyChanged for it
        /// so the view picks up changes made outside the app.
        /// </summary>
        public bool CanUseExactAlarms => DependencyService.Get<IDroidDependencyService>().CanUseExactsAlarms;

        /// <summary>
        /// The setter never stores the value. When it differs from the stored preference,
        /// WidgetHelper toggles the widget in the background, and the view then re-reads the real
        /// preference through PropertyChanged.
        /// </summary>
        public bool IsWidgetEnabled
        {
            get => WidgetPreferences.IsCustomNotificationEnabled;
            set
            {
                if (WidgetPreferences.IsCustomNotificationEnabled != value)
                {
                    CheckSleepNotificationsAsync().FireAndForget();
                }
            }
        }

        /// <summary>
        /// Works like IsWidgetEnabled, but for the events widget and its own preference.
        /// </summary>
        public bool IsEventsWidgetEnabled
        {
            get => WidgetPreferences.Widget_IsEventsNotificationEnabled;
            set
            {
                if (WidgetPreferences.Widget_IsEventsNotificationEnabled != value)
                {
                    CheckEventsNotificationsAsync().FireAndForget();
                }
            }
        }

        /// <summary>
        /// Read live from the platform service. The battery-settings handler schedules a
        /// ForceRefresh so this value is re-read after the user comes back.
        /// </summary>
        public bool IsIgnoredBatteryOptimizations => DependencyService.Get<IDroidDependencyService>().IsInPowerWhiteList;

        #endregion

        #region Commands

        /// <summary>
        /// Each read creates a new command. Items therefore hold whatever instance they were given
        /// when their TapCommand was assigned.
        /// </summary>
        private ICommand SelectTabCommand =>
            CommandHelper.Create<ISelectable<int>>(OnSelectTab);

        public ICommand RequestNotificationsPermissionCommand =>
            CommandHelper.Create(OnRequestNotificationsPermission);

        public ICommand GoToBatterySettingsCommand => CommandHelper.Create(OnGoToBatterySettings);

        public ICommand GoToExactAlarmSettingsCommand => CommandHelper.Create(() =>
                                                         {
                                                             // Clearing this flag makes the next OnAppearingAsync
                                                             // rerun InitAsync, which re-reads CanUseExactAlarms.
                                                             IsInitCompleted = false;

                                                             DependencyService.Get<IDroidDependencyService>()
                                                                              .GoToExactAlarmSettings();
                                                         }
        );

        #region Sleep

        public ICommand AddSleepStatsCommand => CommandHelper.Create(OnAddSleepStats);

        private ICommand RemoveSleepStatsCommand =>
            CommandHelper.Create<ISelectable<string>>(OnRemoveSleepStats);

        #endregion

        #region Events

        public ICommand AddEventActionCommand => CommandHelper.Create(OnAddEventAction);

        private ICommand RemoveEventActionCommand =>
            CommandHelper.Create<ISelectable<string>>(OnRemoveEventAction);

        #endregion

        #endregion

        #region Command handlers

        #region Selection

        /// <summary>
        /// A null item or a busy screen ends the call with no change. Otherwise the tapped tab
        /// becomes the only selected one, and both visibility properties are raised.
        /// </summary>
        private void OnSelectTab(ISelectable<int> item)
        {
            if (item is null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            SelectableHelper.SetSelection(item, Tabs);

            OnPropertyChanged(nameof(IsSleepsVisible));
            OnPropertyChanged(nameof(IsEventsVisible));

            InputTransparent = false;
        }

        #endregion

        /// <summary>
        /// Asks for notification permission and stores the result. A denial shows the no-permission
        /// popup before the busy flag is cleared, so taps during the popup are ignored.
        /// </summary>
        private async Task OnRequestNotificationsPermission()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            CanUseNotifications = await
                                      PermissionHelper
                                          .CheckAndRequestNotificationsAsync();

            if (CanUseNotifications == false)
            {
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.AllowNotifications_Permission);
            }

            InputTransparent = false;
        }

        private void OnGoToBatterySettings()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var droidServices = DependencyService.Get<IDroidDependencyService>();
            droidServices.GoToPowerSettings();

            // The 2000 ms delay gives the system settings screen time to open before ForceRefresh
            // reloads. The continuation runs off the UI thread, and ForceRefresh moves the reload
            // onto the main thread.
            Task
                .Delay(2000)
                .ContinueWith(_ => ForceRefresh())
                .FireAndForget();

            // Cleared right away rather than after the delay, so the button accepts taps again
            // while the refresh is still pending.
            InputTransparent = false;
        }

        #region Sleep

        /// <summary>
        /// The guards run in order: the sleep widget must be enabled, the screen must not be busy,
        /// and the feature must be available. The feature check shows an error popup, while the
        /// other two exit silently.
        /// </summary>
        private async Task OnAddSleepStats()
        {
            if (WidgetPreferences.IsCustomNotificationEnabled == false)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            if (AppFeatures.IsWidgetVersion == false)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.AppFeature_AvailableInStatsWidgetVersion);
                return;
            }

            InputTransparent = true;

            var config = new MultiSelectionPopupConfig(LocalizedResources.Stats)
            {
                MaxSelectedItems = 5
            };

            // Builds fresh items from the cache. Selection states set in the popup therefore do
            // not touch the items already in SelectedSleepStats.
            IReadOnlyCollection<ISelectable<string>> list = GetSleepStatsSelectionList();

            // WidgetSleepStats holds stat type ids joined by OtherConstant.Separator. For example,
            // two stored ids preselect exactly those two rows, and empty segments are skipped.
            string[] currentStats = WidgetPreferences.WidgetSleepStats.Split(OtherConstant.Separator,
                StringSplitOptions.RemoveEmptyEntries
            );

            foreach (ISelectable<string> item in list)
            {
                item.IsSelected = currentStats.Contains(item.Id);
            }

            config.Items.AddRange(list);

            // The popup returns only the checked items. A cancelled popup leaves both the list and
            // the preferences unchanged.
            var popup = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(config));

            if (popup.IsConfirmed)
            {
                ISelectable<string>[] newStats = popup.Result.OfType<ISelectable<string>>().ToArray();
                foreach (ISelectable<string> item in newStats)
                {
                    // Points each chosen chip at the remove handler so tapping it takes it out of
                    // the widget.
                    item.TapCommand = RemoveSleepStatsCommand;
                }

                SelectedSleepStats.ReplaceRange(newStats);

                // Preferences are written before the message is sent, so the widget reads the new
                // selection when it redraws.
                UpdateSleepWidgetSettings();

                // Checked again here because the widget could have been switched off while the
                // popup was open.
                if (WidgetPreferences.IsCustomNotificationEnabled)
                {
                    EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
                }
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Removes one chosen stat, persists the remaining list and notifies the sleep widget. The
        /// guards match those in OnAddSleepStats, plus a null check on the item.
        /// </summary>
        private async Task OnRemoveSleepStats(ISelectable<string> item)
        {
            if (WidgetPreferences.IsCustomNotificationEnabled == false)
            {
                return;
            }

            if (item is null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            if (AppFeatures.IsWidgetVersion == false)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.AppFeature_AvailableInStatsWidgetVersion);
                return;
            }

            InputTransparent = true;

            SelectedSleepStats.Remove(item);

            UpdateSleepWidgetSettings();

            if (WidgetPreferences.IsCustomNotificationEnabled)
            {
                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
            }

            InputTransparent = false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Limited to two choices because the preferences hold exactly two category slots.
        /// </summary>
        private async Task OnAddEventAction()
        {
            if (WidgetPreferences.Widget_IsEventsNotificationEnabled == false)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            if (AppFeatures.IsWidgetVersion == false)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.AppFeature_AvailableInStatsWidgetVersion);
                return;
            }

            InputTransparent = true;

            var config = new MultiSelectionPopupConfig(LocalizedResources.Event_Categories)
            {
                MaxSelectedItems = 2
            };

            // Lists every cached event category and preselects any whose key equals either stored
            // slot.
            foreach ((string id, EventCategoryDto eventCategoryDto) in EventCategoryRepository.Cache)
            {
                config.Items.Add(new SelectableItem<string>(id, eventCategoryDto.Text)
                {
                    IsSelected = WidgetPreferences.WidgetCategoryIdForActionNew == id ||
                                 WidgetPreferences.WidgetCategoryIdForAction2New == id
                });
            }

            var popup = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(config));

            if (popup.IsConfirmed)
            {
                ISelectable<string>[] newStats = popup.Result.OfType<ISelectable<string>>().ToArray();
                foreach (ISelectable<string> item in newStats)
                {
                    item.TapCommand = RemoveEventActionCommand;
                }

                SelectedWidgetCategories.ReplaceRange(newStats);

                UpdateEventsWidgetSettings();

                // The events widget message is sent without rechecking the preference. The only
                // enable check is the one at the top of the method.
                EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Removes a chosen category and rewrites both slots through UpdateEventsWidgetSettings. If
        /// the first slot's item is removed, the second moves into the first slot.
        /// </summary>
        private async Task OnRemoveEventAction(ISelectable<string> item)
        {
            if (WidgetPreferences.Widget_IsEventsNotificationEnabled == false)
            {
                return;
            }

            if (item is null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            if (AppFeatures.IsWidgetVersion == false)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.AppFeature_AvailableInStatsWidgetVersion);
                return;
            }

            InputTransparent = true;

            SelectedWidgetCategories.Remove(item);

            UpdateEventsWidgetSettings();

            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());

            InputTransparent = false;
        }

        #endregion

        #endregion

        #region Init

        /// <summary>
        /// The sleep-stat list is loaded on a background thread only while the cache is still null.
        /// The notification permission and the platform-backed properties are refreshed on every
        /// call, and then both selected lists are rebuilt.
        /// </summary>
        private async Task InitAsync()
        {
            if (_sleepListSettingsCache is null)
            {
                _sleepListSettingsCache = await Task
                                                .Run(() => _sleepStatsRepository
                                                    .All()
                                                );
            }

            CanUseNotifications = await PermissionHelper
                                        .CheckNotificationsAsync(DependencyService
                                                                     .Get<INotificationsPermission>()
                                        );

            OnPropertyChanged(nameof(CanUseExactAlarms));
            OnPropertyChanged(nameof(IsIgnoredBatteryOptimizations));

            InitSleepWidget();
            InitEventsWidget();
        }

        /// <summary>
        /// Returns items sorted by Order. Each item uses the stat's Type as its id and its
        /// localized name as its title, and every call creates new item instances.
        /// </summary>
        private IReadOnlyCollection<ISelectable<string>> GetSleepStatsSelectionList()
        {
            List<ISelectable<string>> result = [];

            foreach (SleepStatsDto sleepStatsDto in _sleepListSettingsCache.OrderBy(x => x.Order))
            {
                string title = L10nHelper.SleepStats(sleepStatsDto.Type);

                result.Add(new SelectableItem<string>(sleepStatsDto.Type, title)
                {
                    TapCommand = RemoveSleepStatsCommand
                });
            }

            return result;
        }

        #region Init Events Widget

        /// <summary>
        /// Rebuilds the chosen categories from the two preference slots, first slot first. If a
        /// slot names a category missing from the cache, that slot is cleared in the preferences
        /// rather than shown.
        /// </summary>
        private void InitEventsWidget()
        {
            List<ISelectable<string>> items = [];

            if (WidgetPreferences.WidgetCategoryIdForActionNew != "")
            {
                if (EventCategoryRepository.Cache.TryGetValue(WidgetPreferences.WidgetCategoryIdForActionNew,
                    out EventCategoryDto eventCategoryDto
                ))
                {
                    // The item id is taken from SyncId. UpdateEventsWidgetSettings writes this id
                    // back into the slot on the next add or remove.
                    items.Add(new SelectableItem<string>(eventCategoryDto.SyncId, eventCategoryDto.Text)
                    {
                        TapCommand = RemoveEventActionCommand
                    });
                }
                else
                {
                    WidgetPreferences.WidgetCategoryIdForActionNew = "";
                }
            }

            if (WidgetPreferences.WidgetCategoryIdForAction2New != "")
            {
                if (EventCategoryRepository.Cache.TryGetValue(WidgetPreferences.WidgetCategoryIdForAction2New,
                    out EventCategoryDto eventCategoryDto
                ))
                {
                    items.Add(new SelectableItem<string>(eventCategoryDto.SyncId, eventCategoryDto.Text)
                    {
                        TapCommand = RemoveEventActionCommand
                    });
                }
                else
                {
                    WidgetPreferences.WidgetCategoryIdForAction2New = "";
                }
            }

            // Replacing the range, rather than adding to it, keeps repeated InitAsync calls from
            // duplicating chips.
            SelectedWidgetCategories.ReplaceRange(items);
        }

        #endregion

        #region Init Sleep Widget

        private void InitSleepWidget()
        {
            // With nothing stored, the method returns and leaves SelectedSleepStats as it was.
            if (string.IsNullOrWhiteSpace(WidgetPreferences.WidgetSleepStats))
            {
                return;
            }

            string[] selectedSleepStats = WidgetPreferences.WidgetSleepStats.Split(OtherConstant.Separator,
                StringSplitOptions.RemoveEmptyEntries
            );

            IReadOnlyCollection<ISelectable<string>> list = GetSleepStatsSelectionList();

            // The result follows the cache's Order, not the stored order. Stored ids with no
            // matching cached stat are dropped from the view, but they stay in the preference
            // until the next save.
            SelectedSleepStats.ReplaceRange(
                list.Where(x => selectedSleepStats.Contains(x.Id)));
        }

        #endregion

        #endregion

        #region Widget

        private async Task CheckSleepNotificationsAsync()
        {
            // The hello-fired flag is set before the widget is toggled.
            WidgetPreferences.IsCustomNotificationHelloFired = true;

            await WidgetHelper.EnableDisableSleepWidgetAsync();

            // Raised after the toggle so the getter reports the preference that WidgetHelper
            // actually left in place.
            OnPropertyChanged(nameof(IsWidgetEnabled));
        }

        private async Task CheckEventsNotificationsAsync()
        {
            WidgetPreferences.Widget_IsEventsNotificationHelloFired = true;

            await WidgetHelper.EnableDisableEventsWidgetAsync();

            OnPropertyChanged(nameof(IsEventsWidgetEnabled));
        }

        private void UpdateSleepWidgetSettings()
        {
            // An empty selection produces an empty string, which InitSleepWidget treats as no
            // stored stats.
            WidgetPreferences.WidgetSleepStats = string.Join(OtherConstant.Separator,
                SelectedSleepStats.Select(x => x.Id));
        }

        /// <summary>
        /// Clears both slots, then writes the first item to the first slot and any later items to
        /// the second slot. For example, [A, B] stores A and B, while [B] alone stores B and an
        /// empty second slot. With more than two items, the last one ends up in the second slot.
        /// </summary>
        private void UpdateEventsWidgetSettings()
        {
            WidgetPreferences.WidgetCategoryIdForActionNew = "";
            WidgetPreferences.WidgetCategoryIdForAction2New = "";

            for (int i = 0; i < SelectedWidgetCategories.Count; i++)
            {
                if (i == 0)
                {
                    WidgetPreferences.WidgetCategoryIdForActionNew = SelectedWidgetCategories[i].Id;
                }
                else
                {
                    WidgetPreferences.WidgetCategoryIdForAction2New = SelectedWidgetCategories[i].Id;
                }
            }
        }

        #endregion
        /// <summary>
        /// Runs InitAsync on the main thread without awaiting it. It skips the loading animation
        /// and ignores IsInitCompleted, and any exception stays inside the returned task.
        /// </summary>
        public void ForceRefresh()
        {
            MainThread.InvokeOnMainThreadAsync(() => InitAsync());
        }
    }
}
