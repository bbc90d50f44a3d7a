/*
 * Backs the widget settings screen, a two-tab page where the user turns the sleep and events
 * widgets on or off and picks which sleep stats and event categories they show. Choices are stored
 * in WidgetSettings, as a semicolon-joined list of stat types and two category id slots, and are
 * mirrored in two observable collections that the UI binds to. OnAppearingAsync runs InitAsync,
 * which caches repository data and the notification permission before InitSleepWidget and
 * InitEventsWidget rebuild those collections from the stored settings. The add and remove handlers
 * check the purchase, use InputTransparent to block overlapping taps, save through the Update
 * methods and send a message so the widget refreshes.
 */
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Core.Extensions;
using Xamarin.Core.Helpers;
using Xamarin.Core.Interfaces;
using Xamarin.Core.Models;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.PlatformServices;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.Settings.ViewModels
{
    public sealed class WidgetSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Loaded once, on first need, from the sleep list settings repository.
        /// GetSleepStatsSelectionList dereferences it without a null check, so InitAsync must have
        /// filled it first.
        /// </summary>
        private IReadOnlyCollection<SleepListSettingsDto>? _sleepListSettingsCache;
        /// <summary>
        /// Loaded once, on first need. It is filled either by InitAsync or by OnAddEventAction,
        /// whichever runs first.
        /// </summary>
        private IReadOnlyCollection<EventCategoryDto>? _eventCategoriesCache;
        /// <summary>
        /// Null until the first purchase check. After that, the stored result is reused, whether it
        /// is true or false.
        /// </summary>
        private bool? _hasWidgetPurchase;
        private readonly IBillingFacade _billingFacade;
        private readonly ISleepListSettingsRepository _sleepListSettingsRepository;
        private readonly IEventCategoryRepository _eventCategoryRepository;

        /// <summary>
        /// Full initialisation runs on the first appearance, or again when the caller passes
        /// NeedRefreshDataKey. A later appearance with no refresh key skips the reload.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object?> navParameters)
        {
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                ShowAnimation();
                await InitAsync();
                HideAnimation();

                IsInitCompleted = true;
            }

            // Raised on every appearance so the battery state is read again, for example after
            // GoToBatterySettings has sent the user to the system power settings.
            OnPropertyChanged(nameof(IsIgnoredBatteryOptimizations));
        }

        [SuppressMessage("Style", "IDE0028:Simplify collection initialization")]
        [SuppressMessage("Style", "IDE0090:Use 'new(...)'")]
        public WidgetSettingsViewModel() : base()
        {
            _billingFacade = DependencyContainer.Current.Resolve<IBillingFacade>();
            _sleepListSettingsRepository = DependencyContainer.Current.Resolve<ISleepListSettingsRepository>();
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();

            // Each tab's int id (0 for Sleeps, 1 for Events) matches the index that
            // IsSleepsVisible and IsEventsVisible read from Tabs. The Sleeps tab starts selected.
            var list = new List<ISelectable<int>>();
            list.Add(new SelectableItem<int>(0, LocalizedResources.Sleeps, true) { TapCommand = SelectTabCommand });
            list.Add(new SelectableItem<int>(1, LocalizedResources.Events, false) { TapCommand = SelectTabCommand });
            list.SetFirstAndLast();
            Tabs = new ObservableCollection<ISelectable<int>>(list);
        }

        /// <summary>
        /// These command properties are expression-bodied, so each read builds a new command object
        /// through CommandHelper.
        /// </summary>
        private ICommand SelectTabCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTab);
        public ICommand RequestNotificationsPermissionCommand => CommandHelper.Create(OnRequestNotificationsPermission);
        public ICommand GoToBatterySettings => CommandHelper.Create(() =>
        {
            var droidDependencyService = DependencyService.Get<IDroidDependencyService>();
            droidDependencyService.GoToPowerSettings();
        });
        public ICommand AddSleepStatsCommand => CommandHelper.Create(OnAddSleepStats);
        private ICommand RemoveSleepStatsCommand => CommandHelper.Create<ISelectable<int>>(OnRemoveSleepStats);
        public ICommand AddEventActionCommand => CommandHelper.Create(OnAddEventAction);
        private ICommand RemoveEventActionCommand => CommandHelper.Create<ISelectable<int>>(OnRemoveEventAction);
        public ObservableCollection<ISelectable<int>> Tabs { get; }
        public ObservableRangeCollection<ISelectable<int>> SelectedSleepStats { get; } = new ObservableRangeCollection<ISelectable<int>>();
        public ObservableRangeCollection<ISelectable<int>> SelectedWidgetCategories { get; } = new ObservableRangeCollection<ISelectable<int>>();
        /// <summary>
        /// These read the tab selection directly. OnSelectTab must raise change notifications for
        /// them after the selection changes.
        /// </summary>
        public bool IsSleepsVisible => Tabs[0].IsSelected;
        public bool IsEventsVisible => Tabs[1].IsSelected;
        public bool IsNotificationStatusVisible => VersionHelper.IsEqualOrGreater(13);
        private bool _isNotificationsAllowed;
        public bool IsNotificationsAllowed
        {
            get => _isNotificationsAllowed;
            private set => SetProperty(ref _isNotificationsAllowed, value);
        }
        /// <summary>
        /// The setter never stores the value. When the requested state differs from the stored one,
        /// it starts the enable/disable flow, and after that flow the getter is re-notified so the
        /// switch shows whatever WidgetSettings holds.
        /// </summary>
        public bool IsWidgetEnabled
        {
            get => WidgetSettings.IsCustomNotificationEnabled;
            set
            {
                if (WidgetSettings.IsCustomNotificationEnabled != value)
                {
                    // Not awaited, because a property setter cannot await.
                    // CheckSleepNotificationsAsync raises the property change itself once the
                    // helper finishes.
                    CheckSleepNotificationsAsync().FireAndForget();
                }
            }
        }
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
        public string BatteryText => IsIgnoredBatteryOptimizations ? LocalizedResources.Settings_Battery_Ignore : LocalizedResources.Settings_Battery_NotIgnore;

        /// <summary>
        /// InputTransparent serves as a busy flag. A tap that arrives while another handler is
        /// running is ignored.
        /// </summary>
        private void OnSelectTab(ISelectable<int> item)
        {
            if (item == null || InputTransparent)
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
            // Passing true asks the helper to request the permission, whereas InitAsync passes
            // false just to read the current state.
            IsNotificationsAllowed = await PermissionHelper.CheckNotificationsPermissionAsync(true);
            if (!IsNotificationsAllowed)
            {
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.AllowNotifications_Permission);
            }
            InputTransparent = false;
        }

        /// <summary>
        /// The first call queries billing on a background thread and caches the answer. Each call
        /// where the answer is false shows the trial error popup and returns false, so the calling
        /// handler stops.
        /// </summary>
        private async Task<bool> CheckWidgetPurchaseAsync()
        {
            _hasWidgetPurchase ??= await Task.Run(() => _billingFacade.HasFullVersionWithStatsAndWidget());

            if (_hasWidgetPurchase.Value)
            {
                return true;
            }

            await PopupManager.ShowErrorAsync(LocalizedResources.Settings_Widget_Trial);
            return false;
        }

        private async Task OnAddSleepStats()
        {
            // Stats can only be edited while the sleep widget is enabled.
            if (!WidgetSettings.IsCustomNotificationEnabled || InputTransparent)
            {
                return;
            }

            if (!await CheckWidgetPurchaseAsync())
            {
                return;
            }

            InputTransparent = true;

            // The popup lets the user pick at most three stats.
            var config = new MultiSelectionPopupConfig(LocalizedResources.Stats) { MaxSelectedItems = 3 };
            var statsList = GetSleepStatsSelectionList();
            // The stored string holds stat types separated by ';'. For example, "2;5" gives [2,
            // 5], and those items start out checked in the popup.
            var selectedSleepStats = WidgetSettings.WidgetSleepStats.Split(";", StringSplitOptions.RemoveEmptyEntries).Select(x => int.Parse(x)).ToArray();
            foreach (var stat in statsList)
            {
                stat.IsSelected = selectedSleepStats.Contains(stat.Id);
            }
            config.Items.AddRange<ISelectable>(statsList);

            // Cancelling leaves both the collection and the settings unchanged.
            var result = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(config));
            if (result.IsConfirmed)
            {
                var selected = result.Result.OfType<ISelectable<int>>().ToArray();
                foreach (var stat in selected)
                {
                    // Tapping a chip in the selected list removes it, so each confirmed item gets
                    // the remove command.
                    stat.TapCommand = RemoveSleepStatsCommand;
                }
                SelectedSleepStats.ReplaceRange(selected);
                UpdateSleepWidgetSettings();
                // Checked again after the popup, because the widget setting is read at this point
                // and not reused from the guard at the top.
                if (WidgetSettings.IsCustomNotificationEnabled)
                {
                    EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
                }
            }

            InputTransparent = false;
        }

        private async Task OnRemoveSleepStats(ISelectable<int> item)
        {
            if (!WidgetSettings.IsCustomNotificationEnabled || item == null || InputTransparent)
            {
                return;
            }

            if (!await CheckWidgetPurchaseAsync())
            {
                return;
            }

            InputTransparent = true;
            // The item is removed from the bound collection first, because
            // UpdateSleepWidgetSettings rebuilds the stored string from that collection.
            SelectedSleepStats.Remove(item);
            UpdateSleepWidgetSettings();
            if (WidgetSettings.IsCustomNotificationEnabled)
            {
                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
            }
            InputTransparent = false;
        }

        private async Task OnAddEventAction()
        {
            if (!WidgetSettings.Widget_IsEventsNotificationEnabled || InputTransparent)
            {
                return;
            }

            if (!await CheckWidgetPurchaseAsync())
            {
                return;
            }

            InputTransparent = true;

            // The cache may still be empty if this runs before InitAsync has filled it.
            if (_eventCategoriesCache == null)
            {
                _eventCategoriesCache = await Task.Run(() => _eventCategoryRepository.All());
            }

            // The cap of two matches the two category id slots, WidgetCategoryIdForAction and
            // WidgetCategoryIdForAction2, that UpdateEventsWidgetSettings writes.
            var config = new MultiSelectionPopupConfig(LocalizedResources.Event_Categories) { MaxSelectedItems = 2 };
            foreach (var eventCategory in _eventCategoriesCache)
            {
                config.Items.Add(new SelectableItem<int>(eventCategory.DbId, eventCategory.Text, false)
                {
                    IsSelected = WidgetSettings.WidgetCategoryIdForAction == eventCategory.DbId || WidgetSettings.WidgetCategoryIdForAction2 == eventCategory.DbId
                });
            }

            var result = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(config));
            if (result.IsConfirmed)
            {
                var selected = result.Result.OfType<ISelectable<int>>().ToArray();
                foreach (var category in selected)
                {
                    category.TapCommand = RemoveEventActionCommand;
                }
                SelectedWidgetCategories.ReplaceRange(selected);
                UpdateEventsWidgetSettings();
                // Unlike the sleep path, this message is sent without re-checking whether the
                // events widget is enabled. The guard at the top only let the method proceed when
                // it was.
                EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
            }

            InputTransparent = false;
        }

        private async Task OnRemoveEventAction(ISelectable<int> item)
        {
            if (!WidgetSettings.Widget_IsEventsNotificationEnabled || item == null || InputTransparent)
            {
                return;
            }

            if (!await CheckWidgetPurchaseAsync())
            {
                return;
            }

            InputTransparent = true;
            SelectedWidgetCategories.Remove(item);
            UpdateEventsWidgetSettings();
            EventAggregator.SendMessage(new AndroidEventsWidgetUpdateMessage());
            InputTransparent = false;
        }

        /// <summary>
        /// Each cache is loaded off the UI thread and only when it is still null. Because of that,
        /// a refresh through NeedRefreshDataKey reuses the existing data and only rebuilds the
        /// selections.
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

            IsNotificationsAllowed = await PermissionHelper.CheckNotificationsPermissionAsync(false);

            // Both init methods read the caches filled above, so they must run after the loads.
            InitSleepWidget();
            InitEventsWidget();
        }

        /// <summary>
        /// Builds one selectable item per sleep list setting, in ascending Order, using the
        /// setting's Type as the id. Because of this, stats always follow the list's configured
        /// order rather than the order in which they were stored.
        /// </summary>
        private IReadOnlyCollection<ISelectable<int>> GetSleepStatsSelectionList()
        {
            var statsList = new List<ISelectable<int>>();
            foreach (var setting in _sleepListSettingsCache!.OrderBy(x => x.Order))
            {
                var localization = LocalizationHelper.GetSleepListStatsLocalization(setting.Type);
                statsList.Add(new SelectableItem<int>(setting.Type, localization, false) { TapCommand = RemoveSleepStatsCommand });
            }
            return statsList;
        }

        /// <summary>
        /// A stored id of 0 means the slot is empty. Each non-zero slot becomes an item only if a
        /// category with that DbId is still cached.
        /// </summary>
        private void InitEventsWidget()
        {
            var selectedList = new List<ISelectable<int>>();
            if (WidgetSettings.WidgetCategoryIdForAction != 0)
            {
                var eventCategory = _eventCategoriesCache!.FirstOrDefault(x => x.DbId == WidgetSettings.WidgetCategoryIdForAction);
                if (eventCategory != null)
                {
                    selectedList.Add(new SelectableItem<int>(eventCategory.DbId, eventCategory.Text, false) { TapCommand = RemoveEventActionCommand });
                }
                else
                {
                    // Что-то пошло не так. Удалим категорию, на случай, если она больше не существует.

                    WidgetSettings.WidgetCategoryIdForAction = 0;
                }
            }
            if (WidgetSettings.WidgetCategoryIdForAction2 != 0)
            {
                var eventCategory2 = _eventCategoriesCache!.FirstOrDefault(x => x.DbId == WidgetSettings.WidgetCategoryIdForAction2);
                if (eventCategory2 != null)
                {
                    selectedList.Add(new SelectableItem<int>(eventCategory2.DbId, eventCategory2.Text, false) { TapCommand = RemoveEventActionCommand });
                }
                else
                {
                    // Что-то пошло не так. Удалим категорию, на случай, если она больше не существует.

                    WidgetSettings.WidgetCategoryIdForAction2 = 0;
                }
            }

            // ReplaceRange swaps the whole collection at once, so a repeated init does not append
            // duplicates.
            SelectedWidgetCategories.ReplaceRange(selectedList);
        }

        private void InitSleepWidget()
        {
            // An empty stored list leaves SelectedSleepStats as it is.
            if (string.IsNullOrWhiteSpace(WidgetSettings.WidgetSleepStats))
            {
                return;
            }

            var selectedSleepStats = WidgetSettings.WidgetSleepStats.Split(";", StringSplitOptions.RemoveEmptyEntries).Select(x => int.Parse(x)).ToArray();
            var statListSelectionList = GetSleepStatsSelectionList();
            // Stored types with no matching sleep list setting are dropped. For example, "4;1"
            // with settings ordered [1, 3, 4] yields [1, 4].
            SelectedSleepStats.ReplaceRange(statListSelectionList.Where(x => selectedSleepStats.Contains(x.Id)));
        }

        private async Task CheckSleepNotificationsAsync()
        {
            // Marks the hello flag as fired before the helper toggles the widget.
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

        /// <summary>
        /// Joins the ids in collection order. For example, ids 3 and 1 give "3;1", and an empty
        /// collection gives "".
        /// </summary>
        private void UpdateSleepWidgetSettings()
        {
            WidgetSettings.WidgetSleepStats = string.Join(";", SelectedSleepStats.Select(x => x.Id));
        }

        /// <summary>
        /// Both slots are cleared first, so removing a category cannot leave a stale id behind. For
        /// example, [7, 9] sets the slots to 7 and 9, [9] sets them to 9 and 0, and an empty list
        /// leaves both at 0.
        /// </summary>
        private void UpdateEventsWidgetSettings()
        {
            WidgetSettings.WidgetCategoryIdForAction = 0;
            WidgetSettings.WidgetCategoryIdForAction2 = 0;

            // Index 0 fills the first slot and every later index writes the second slot, so with
            // more than two items the last one wins. The popup's cap of two keeps that from
            // happening.
            for (var i = 0; i < SelectedWidgetCategories.Count; i++)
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
    }
}
