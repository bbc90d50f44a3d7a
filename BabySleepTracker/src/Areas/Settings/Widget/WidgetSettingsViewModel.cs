/*
 * Drives the widget settings screen, with one tab for the sleep widget and one for the events
 * widget. Sleep list settings and event categories are read once from their repositories on a
 * background thread. The ids saved in WidgetSettings are then matched against them to fill the two
 * selected lists. Add commands open a multi-selection popup, and remove commands drop a single
 * tapped item. Both kinds replace the list, write the ids back to WidgetSettings and send a
 * message so the widget updates. Each handler sets InputTransparent while it runs and returns
 * early when the flag is already set, so taps made meanwhile are ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.Widget
{
    /// <summary>
    /// Registered with the app as an IUpdatable so that ForceRefresh can rebuild the lists while
    /// the page stays open.
    /// </summary>
    public sealed class WidgetSettingsViewModel : ViewModelBase, IUpdatable
    {
        /// <summary>
        /// Null means not loaded yet. Nothing in this class sets these back to null, so after the
        /// first load both InitAsync and ForceRefresh reuse the cached rows.
        /// </summary>
        private IReadOnlyCollection<SleepListSettingsDto> _sleepListSettingsCache;
        private IReadOnlyCollection<EventCategoryDto> _eventCategoriesCache;

        private readonly ISleepListSettingsRepository _sleepListSettingsRepository;
        private readonly IEventCategoryRepository _eventCategoryRepository;

        /// <summary>
        /// Backing fields for IsNotificationsAllowed and IsExactAlarmVisible, filled in InitAsync.
        /// </summary>
        private bool _isNotificationsAllowed;
        private bool _isExactAlarmAllowed;

        public WidgetSettingsViewModel()
        {
            // If Application.Current is not an App, the comparison is null == false, which is
            // false, so nothing is added. The Contains check stops the same instance from being
            // registered twice.
            if ((Application.Current as App)?.Updatables.Contains(this) == false)
            {
                (Application.Current as App).Updatables.Add(this);
            }

            _sleepListSettingsRepository = DependencyContainer.Current.Resolve<ISleepListSettingsRepository>();
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();

            // Tab ids 0 and 1 match their positions, and IsSleepsVisible and IsEventsVisible read
            // Tabs by index, so this order must stay. The sleeps tab starts selected.
            var tabs = new List<ISelectable<int>>
            {
                new SelectableItem<int>(0, LocalizedResources.Sleeps, isSelected: true)
                {
                    TapCommand = SelectTabCommand,
                },
                new SelectableItem<int>(1, LocalizedResources.Events, isSelected: false)
                {
                    TapCommand = SelectTabCommand,
                },
            };

            UiListHelper.SetFirstAndLast(tabs);

            Tabs = new ObservableCollection<ISelectable<int>>(tabs);
        }

        /// <summary>
        /// These commands are expression-bodied, so every read builds a new command through
        /// CommandHelper.
        /// </summary>
        private ICommand SelectTabCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTab);
        public ICommand RequestNotificationsPermissionCommand => CommandHelper.Create(OnRequestNotificationsPermission);
        public ICommand GoToBatterySettingsCommand => CommandHelper.Create(() =>
        {
            DependencyService.Get<IDroidDependencyService>().GoToPowerSettings();
        });
        public ICommand GoToExactAlarmSettingsCommand => CommandHelper.Create(() =>
        {
            DependencyService.Get<IDroidDependencyService>().GoToExactAlarmSettings();
        });

        /// <summary>
        /// Every item placed in this list gets RemoveSleepStatsCommand as its TapCommand, so
        /// tapping an item removes it.
        /// </summary>
        public ObservableRangeCollection<ISelectable<int>> SelectedSleepStats { get; } = new ObservableRangeCollection<ISelectable<int>>();
        public ICommand AddSleepStatsCommand => CommandHelper.Create(OnAddSleepStats);
        private ICommand RemoveSleepStatsCommand => CommandHelper.Create<ISelectable<int>>(OnRemoveSleepStats);

        public ObservableRangeCollection<ISelectable<int>> SelectedWidgetCategories { get; } = new ObservableRangeCollection<ISelectable<int>>();
        public ICommand AddEventActionCommand => CommandHelper.Create(OnAddEventAction);
        private ICommand RemoveEventActionCommand => CommandHelper.Create<ISelectable<int>>(OnRemoveEventAction);

        /// <summary>
        /// The full load runs on first appearance or when the caller passes NeedRefreshDataKey. If
        /// InitAsync throws, HideAnimation is skipped and IsInitCompleted stays false.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (IsInitCompleted == false || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                ShowAnimation();
                await InitAsync();
                HideAnimation();

                IsInitCompleted = true;
            }

            // The battery flag is re-read from the platform service on each get, so raising these
            // on every appearance shows changes made in system settings after
            // GoToBatterySettingsCommand.
            OnPropertyChanged(nameof(IsIgnoredBatteryOptimizations));
            OnPropertyChanged(nameof(BatteryText));
        }

        /// <summary>
        /// A null tap or a busy screen is ignored. Otherwise the tapped tab becomes selected in
        /// Tabs, and the visibility properties are raised so the matching section shows.
        /// </summary>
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
            SelectableHelper.SetSelection(item, Tabs);
            OnPropertyChanged(nameof(IsSleepsVisible));
            OnPropertyChanged(nameof(IsEventsVisible));
            InputTransparent = false;
        }

        private async Task OnRequestNotificationsPermission()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // Asks for the permission if needed and stores whether it is granted. A refusal leads
            // to a popup that explains the missing permission.
            IsNotificationsAllowed = await PermissionHelper.CheckAndRequestNotificationsAsync();

            if (IsNotificationsAllowed == false)
            {
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.AllowNotifications_Permission);
            }

            InputTransparent = false;
        }

        /// <summary>
        /// The guards run in order: widget off (silent return), busy (return), not the widget
        /// version (error popup). InputTransparent is set only after all of them pass.
        /// </summary>
        private async Task OnAddSleepStats()
        {
            if (WidgetSettings.IsCustomNotificationEnabled == false)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            if (AppFeatureHelper.IsWidgetVersion == false)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Settings_Widget_Trial);
                return;
            }

            InputTransparent = true;

            // Caps the sleep widget at three stats.
            var multiselectionConfig = new MultiSelectionPopupConfig(LocalizedResources.Stats)
            {
                MaxSelectedItems = 3,
            };

            var selected = GetSleepStatsSelectionList();
            // The ids are saved as text joined with ';'. For example "2;5" becomes [2, 5]. Empty
            // entries are skipped, so an empty string gives no ids, and int.Parse throws on any
            // part that is not a number.
            var selectedIds = WidgetSettings.WidgetSleepStats
                .Split(";", StringSplitOptions.RemoveEmptyEntries)
                .Select(int.Parse)
                .ToArray();

            foreach (var item in selected)
            {
                // Pre-checks the stats that are already saved so the popup opens with the current
                // selection.
                item.IsSelected = selectedIds.Contains(item.Id);
            }

            multiselectionConfig.Items.AddRange(selected);

            var popupResult = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(multiselectionConfig));
            // On cancel only the busy flag is cleared, and the list and settings stay as they
            // were.
            if (popupResult.IsConfirmed == false)
            {
                InputTransparent = false;
                return;
            }

            // The popup result is a new set of items, so each one gets the remove command before
            // it goes into the list.
            ISelectable<int>[] newStats = popupResult.Result.OfType<ISelectable<int>>().ToArray();

            foreach (var stat in newStats)
            {
                stat.TapCommand = RemoveSleepStatsCommand;
            }

            SelectedSleepStats.ReplaceRange(newStats);

            // The setting is written before the message is sent. The enabled flag is checked again
            // because the popup await could outlast a toggle.
            UpdateSleepWidgetSettings();

            if (WidgetSettings.IsCustomNotificationEnabled)
            {
                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Same guards as adding, plus the null check. Only the tapped item leaves the list, and
        /// the others keep their order.
        /// </summary>
        private async Task OnRemoveSleepStats(ISelectable<int> item)
        {
            if (WidgetSettings.IsCustomNotificationEnabled == false)
            {
                return;
            }

            if (item == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            if (AppFeatureHelper.IsWidgetVersion == false)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Settings_Widget_Trial);
                return;
            }

            InputTransparent = true;

            SelectedSleepStats.Remove(item);

            UpdateSleepWidgetSettings();

            if (WidgetSettings.IsCustomNotificationEnabled)
            {
                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
            }

            InputTransparent = false;
        }

        /// <summary>
        /// The categories are loaded here too if the cache is still empty, so the popup works even
        /// before InitAsync has filled it.
        /// </summary>
        private async Task OnAddEventAction()
        {
            if (WidgetSettings.Widget_IsEventsNotificationEnabled == false)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            if (AppFeatureHelper.IsWidgetVersion == false)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Settings_Widget_Trial);
                return;
            }

            InputTransparent = true;

            if (_eventCategoriesCache == null)
            {
                _eventCategoriesCache = await Task.Run(() => _eventCategoryRepository.All());
            }

            // Two is the cap because the selection is saved into exactly two slots,
            // WidgetCategoryIdForAction and WidgetCategoryIdForAction2.
            MultiSelectionPopupConfig multiselectionConfig = new MultiSelectionPopupConfig(LocalizedResources.Event_Categories)
            {
                MaxSelectedItems = 2,
            };

            foreach (var e in _eventCategoriesCache)
            {
                // A category starts checked if its DbId is saved in either slot.
                multiselectionConfig.Items.Add(new SelectableItem<int>(e.DbId, e.Text, false)
                {
                    IsSelected = WidgetSettings.WidgetCategoryIdForAction == e.DbId || WidgetSettings.WidgetCategoryIdForAction2 == e.DbId,
                });
            }

            var popupResult = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(multiselectionConfig));
            if (popupResult.IsConfirmed == false)
            {
                InputTransparent = false;
                return;
            }

            ISelectable<int>[] newEvents = popupResult.Result.OfType<ISelectable<int>>().ToArray();

            foreach (var e in newEvents)
            {
                e.TapCommand = RemoveEventActionCommand;
            }

            SelectedWidgetCategories.ReplaceRange(newEvents);

            UpdateEventsWidgetSettings();

            // Unlike the sleep path, the events message is sent here without checking again
            // whether the events widget is enabled.
            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());

            InputTransparent = false;
        }

        /// <summary>
        /// Removing one category moves any remaining one into the first slot when
        /// UpdateEventsWidgetSettings rewrites both slots.
        /// </summary>
        private async Task OnRemoveEventAction(ISelectable<int> item)
        {
            if (WidgetSettings.Widget_IsEventsNotificationEnabled == false)
            {
                return;
            }

            if (item == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            if (AppFeatureHelper.IsWidgetVersion == false)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Settings_Widget_Trial);
                return;
            }

            InputTransparent = true;

            SelectedWidgetCategories.Remove(item);

            UpdateEventsWidgetSettings();

            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());

            InputTransparent = false;
        }

        public ObservableCollection<ISelectable<int>> Tabs { get; }
        /// <summary>
        /// Index based, so this relies on the tab order built in the constructor.
        /// </summary>
        public bool IsSleepsVisible => Tabs[0].IsSelected;
        public bool IsEventsVisible => Tabs[1].IsSelected;

        /// <summary>
        /// The notification status and the exact alarm status rows share the same version check.
        /// </summary>
        public bool IsNotificationStatusVisible => VersionHelper.IsEqualOrGreater(13);
        public bool IsNotificationsAllowed
        {
            get => _isNotificationsAllowed;
            private set => SetProperty(ref _isNotificationsAllowed, value);
        }

        public bool IsExactAlarmStatusVisible => VersionHelper.IsEqualOrGreater(13);
        /// <summary>
        /// Backed by _isExactAlarmAllowed and set from CanUseExactsAlarms in InitAsync.
        /// </summary>
        public bool IsExactAlarmVisible
        {
            get => _isExactAlarmAllowed;
            private set => SetProperty(ref _isExactAlarmAllowed, value);
        }

        /// <summary>
        /// The setter never stores value. It starts the helper, which switches the widget on or
        /// off, and then raises the property so the switch shows whatever WidgetSettings holds
        /// afterwards. If the helper leaves the setting unchanged, the switch falls back to it.
        /// </summary>
        public bool IsWidgetEnabled
        {
            get => WidgetSettings.IsCustomNotificationEnabled;
            set
            {
                if (WidgetSettings.IsCustomNotificationEnabled != value)
                {
                    CheckSleepNotificationsAsync().FireAndForget();
                }
            }
        }

        /// <summary>
        /// Same pattern as IsWidgetEnabled, but for the events widget setting.
        /// </summary>
        public bool IsEventsWidgetEnabled
        {
            get => WidgetSettings.Widget_IsEventsNotificationEnabled;
            set
            {
                if (WidgetSettings.Widget_IsEventsNotificationEnabled != value)
                {
                    CheckEventsNotificationsAsync().FireAndForget();
                }
            }
        }

        public bool IsIgnoredBatteryOptimizations => DependencyService.Get<IDroidDependencyService>().IsInPowerWhiteList;
        public string BatteryText => IsIgnoredBatteryOptimizations == false ? LocalizedResources.Settings_Battery_NotIgnore : LocalizedResources.Settings_Battery_Ignore;

        /// <summary>
        /// Both caches must be filled before InitSleepWidget and InitEventsWidget run, because
        /// those two read them. On later calls only the permission flags and the lists are rebuilt.
        /// </summary>
        private async Task InitAsync()
        {
            if (_sleepListSettingsCache == null)
            {
                _sleepListSettingsCache = await Task.Run(() => _sleepListSettingsRepository.All());
            }

            if (_eventCategoriesCache == null)
            {
                _eventCategoriesCache = await Task.Run(() => _eventCategoryRepository.All());
            }

            IsNotificationsAllowed = await PermissionHelper.CheckNotificationsAsync(DependencyService.Get<IAllowNotificationsPermission>());
            IsExactAlarmVisible = DependencyService.Get<IDroidDependencyService>().CanUseExactsAlarms;

            InitSleepWidget();
            InitEventsWidget();
        }

        /// <summary>
        /// Builds new items sorted by Order, with each id taken from the settings Type. Because
        /// every call makes fresh instances, changing IsSelected on them does not touch
        /// SelectedSleepStats.
        /// </summary>
        private IReadOnlyCollection<ISelectable<int>> GetSleepStatsSelectionList()
        {
            var result = new List<ISelectable<int>>();

            foreach (var s in _sleepListSettingsCache.OrderBy(x => x.Order))
            {
                var text = LocalizationHelper.GetSleepListStatsLocalization(s.Type);
                result.Add(new SelectableItem<int>(s.Type, text)
                {
                    TapCommand = RemoveSleepStatsCommand,
                });
            }

            return result;
        }

        /// <summary>
        /// A slot id of 0 means empty. A saved id with no matching category is set back to 0 in
        /// WidgetSettings, so it stays cleared. For example, slot 1 holding 7 with no category 7
        /// becomes 0, and only slot 2's category is shown.
        /// </summary>
        private void InitEventsWidget()
        {
            var selectedWidgets = new List<ISelectable<int>>();

            if (WidgetSettings.WidgetCategoryIdForAction != 0)
            {
                var category = _eventCategoriesCache.FirstOrDefault(x => x.DbId == WidgetSettings.WidgetCategoryIdForAction);
                if (category != null)
                {
                    selectedWidgets.Add(new SelectableItem<int>(category.DbId, category.Text)
                    {
                        TapCommand = RemoveEventActionCommand,
                    });
                }
                else
                {
                    WidgetSettings.WidgetCategoryIdForAction = 0;
                }
            }

            if (WidgetSettings.WidgetCategoryIdForAction2 != 0)
            {
                var category = _eventCategoriesCache.FirstOrDefault(x => x.DbId == WidgetSettings.WidgetCategoryIdForAction2);
                if (category != null)
                {
                    selectedWidgets.Add(new SelectableItem<int>(category.DbId, category.Text)
                    {
                        TapCommand = RemoveEventActionCommand,
                    });
                }
                else
                {
                    WidgetSettings.WidgetCategoryIdForAction2 = 0;
                }
            }

            SelectedWidgetCategories.ReplaceRange(selectedWidgets);
        }

        /// <summary>
        /// An empty setting returns early and leaves SelectedSleepStats as it was, without clearing
        /// it.
        /// </summary>
        private void InitSleepWidget()
        {
            if (string.IsNullOrWhiteSpace(WidgetSettings.WidgetSleepStats))
            {
                return;
            }

            var selected = WidgetSettings.WidgetSleepStats
                .Split(";", StringSplitOptions.RemoveEmptyEntries)
                .Select(int.Parse)
                .ToArray();

            var elements = GetSleepStatsSelectionList();

            // Items follow the Order of the settings, not the saved order. Saved ids with no
            // matching settings row are dropped from the list but kept in the setting text.
            SelectedSleepStats.ReplaceRange(elements.Where(x => selected.Contains(x.Id)));
        }

        private async Task CheckSleepNotificationsAsync()
        {
            // The hello flag is set before the helper call.
            WidgetSettings.IsCustomNotificationHelloFired = true;

            await WidgetHelper.EnableDisableSleepWidgetAsync();

            OnPropertyChanged(nameof(IsWidgetEnabled));
        }

        private async Task CheckEventsNotificationsAsync()
        {
            WidgetSettings.Widget_IsEventsNotificationHelloFired = true;

            await WidgetHelper.EnableDisableEventsWidgetAsync();

            OnPropertyChanged(nameof(IsEventsWidgetEnabled));
        }

        private void UpdateSleepWidgetSettings()
        {
            // Keeps the list order. For example, ids 2 and 5 give "2;5", and an empty list gives
            // an empty string, which InitSleepWidget treats as nothing saved.
            WidgetSettings.WidgetSleepStats = string.Join(";", SelectedSleepStats.Select(x => x.Id));
        }

        private void UpdateEventsWidgetSettings()
        {
            // Both slots are cleared first so that removed categories do not linger. The first
            // item then goes to slot 1 and any later item to slot 2. For example, [4] saves 4 and
            // 0.
            WidgetSettings.WidgetCategoryIdForAction = 0;
            WidgetSettings.WidgetCategoryIdForAction2 = 0;

            for (int i = 0; i < SelectedWidgetCategories.Count; i++)
            {
                if (i == 0)
                {
                    WidgetSettings.WidgetCategoryIdForAction = SelectedWidgetCategories[i].Id;
                }
                else
                {
                    WidgetSettings.WidgetCategoryIdForAction2 = SelectedWidgetCategories[i].Id;
                }
            }
        }

        public void ForceRefresh()
        {
            // The returned task is not awaited, and because the caches are already set, only
            // settings and permission state are read again.
            MainThread.InvokeOnMainThreadAsync(() => InitAsync());
        }
    }
}
