/*
 * Settings screen for events: simple properties read and write EventPreferences directly, and two
 * commands open single-choice popups for the day calculation and the numbering type. Each popup is
 * built from every value of its enum, with the stored preference preselected. A confirmed,
 * different choice is saved, its display string is re-announced, and NeedRefreshDataKey is queued
 * for EventListPage. InputTransparent is set while a popup is open, so a second tap is ignored
 * until the first one finishes. Leaving the page queues the same refresh key again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Settings.SettingsEvents
{
    public sealed class SettingsEventsViewModel : ViewModelBase
    {
        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Set before the base call, so the IsEnabled setter shows its toast only for changes
            // made after the page has appeared.
            IsInitCompleted = true;
            return base.OnAppearingAsync(navParameters);
        }

        public override void OnDisappearing()
        {
            // Leaving always queues the refresh for EventListPage, because the switch properties
            // below write their preferences without queuing it themselves.
            NavigationHelper.Add("EventListPage", NeedRefreshDataKey);

            base.OnDisappearing();
        }

        #region Commands

        public ICommand GoToEventStatsCommand => CommandHelper.Create(() => NavigateTo("SettingsEventsStatsPage"));
        public ICommand GoToEventCategoriesCommand => CommandHelper.Create(() => NavigateTo("SettingsEventsCategoriesPage"));
        public ICommand SelectDayCalculationCommand => CommandHelper.Create(OnSelectDayCalculation);
        public ICommand SelectNumberingCommand => CommandHelper.Create(OnSelectNumbering);

        async Task OnSelectDayCalculation()
        {
            // InputTransparent works as a busy guard: a tap while the popup is open returns here,
            // and the flag is cleared at the end whether or not the user confirmed.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            #region Config

            var config = new SingleSelectionPopupConfig(LocalizedResources.DayCalculation);

            // Each enum value becomes one item, and the item equal to the stored preference is
            // marked selected so the popup opens on it.
            var types = (EventDayCalculationEnum[])Enum.GetValues(typeof(EventDayCalculationEnum));
            foreach (var x in types)
            {
                bool isSelected = EventPreferences.EventDayCalculation == x;
                string title = L10nHelper.GetEventDayCalculationLocalization(x);
                config.Items.Add(new SelectableItem<EventDayCalculationEnum>(x, title, isSelected));
            }

            PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(config));

            #endregion

            if (result.IsConfirmed)
            {
                // The cast relies on the popup returning one of the
                // SelectableItem<EventDayCalculationEnum> items built above.
                var item = (SelectableItem<EventDayCalculationEnum>)result.Result;
                var newValue = item.Id;

                // Only a real change is written, re-announced and queued for a list refresh;
                // choosing the current option again does nothing.
                if (EventPreferences.EventDayCalculation != newValue)
                {
                    EventPreferences.EventDayCalculation = newValue;
                    OnPropertyChanged(nameof(DayCalculationString));

                    NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
                }
            }

            InputTransparent = false;
        }

        async Task OnSelectNumbering()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            #region Config
            
            var config = new SingleSelectionPopupConfig(LocalizedResources.Settings_SleepNumbering);
            var types = (EventNumberingTypeEnum[])Enum.GetValues(typeof(EventNumberingTypeEnum));
            foreach (var x in types)
            {
                // SeparateByTime is left out when the app-wide sleep day calculation is Midnight;
                // this reads AppPreferences, not the event day calculation chosen in
                // OnSelectDayCalculation.
                if (x == EventNumberingTypeEnum.SeparateByTime &&
                    AppPreferences.DayCalculation == SleepDayCalculationEnum.Midnight)
                {
                    continue;
                }

                var item = new SelectableItem<EventNumberingTypeEnum>(x, L10nHelper.GetEventNumberingLocalization(x))
                {
                    IsSelected = x == EventPreferences.EventNumberingType
                };
                config.Items.Add(item);
            }

            PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(config));
            
            #endregion
            
            if (result.IsConfirmed)
            {
                var item = (SelectableItem<EventNumberingTypeEnum>)result.Result;
                var newValue = item.Id;

                // As with the day calculation, only a different value is stored, then
                // NumberingTypeString is re-announced and the list refresh is queued.
                if (EventPreferences.EventNumberingType != newValue)
                {
                    EventPreferences.EventNumberingType = newValue;
                    OnPropertyChanged(nameof(NumberingTypeString));

                    NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
                }
            }

            InputTransparent = false;
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Показывать события
        /// </summary>
        public bool IsEnabled
        {
            get => EventPreferences.ShowSleepEvents;
            set
            {
                // The preference is written first so that the notification below reads the new
                // value through the getter.
                EventPreferences.ShowSleepEvents = value;

                OnPropertyChanged();

                if (IsInitCompleted)
                {
                    ToastHelper.ShowInfo(LocalizedResources.Settings_Language_Warning);
                }
            }
        }

        /// <summary>
        /// Видимость настройки времени из позавчера
        /// </summary>
        public bool IsEventsFromYesterdayControlVisible
        {
            // Derived from AppPreferences on every read, and nothing in this class raises a change
            // notification for it.
            get => AppPreferences.DayCalculation == SleepDayCalculationEnum.DayFirst;
        }

        /// <summary>
        /// Показывать ли события из позавчера, если день считается с Дня
        /// </summary>
        public bool IsEventsFromYesterdayEnabled
        {
            get => EventPreferences.ShowLastEventsForYesterday;
            set
            {
                EventPreferences.ShowLastEventsForYesterday = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Маркеры для времени начала сна и конца события
        /// </summary>
        public bool IsTimeIndicatorsVisible
        {
            get => EventPreferences.ShowTimeFromSleepStartAndEnd;
            set
            {
                EventPreferences.ShowTimeFromSleepStartAndEnd = value;
                OnPropertyChanged();
            }
        }
        
        public string DayCalculationString
        {
            // Recomputed on every read, so code that changes EventDayCalculation must raise
            // OnPropertyChanged for it, as OnSelectDayCalculation does.
            get => L10nHelper.GetEventDayCalculationLocalization(EventPreferences.EventDayCalculation);
        }

        public string NumberingTypeString
        {
            get => L10nHelper.GetEventNumberingLocalization(EventPreferences.EventNumberingType);
        }

        public TimeSpan EndInterval
        {
            // The preference holds the interval as a string: the getter parses it, and the setter
            // formats it back, passing string.Empty as the helper's empty argument.
            get => TimeSpanHelper.StringToTimeSpan(EventPreferences.EventSettings_EndInterval);
            set
            {
                var str = TimeSpanHelper.ToTimeString(value, empty: string.Empty);
                EventPreferences.EventSettings_EndInterval = str;
                OnPropertyChanged();
            }
        }

        #endregion
    }
}
