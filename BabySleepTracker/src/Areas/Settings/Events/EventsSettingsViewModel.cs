/*
 * Backs the events settings screen by binding its toggles and interval picker directly to
 * EventSettings values, raising a property change after each write. The numbering type is picked
 * through a single-selection popup, and a changed pick queues a refresh key for the events list
 * page through NavigationHelper. IsInitCompleted becomes true on appearing, so the IsEnabled
 * setter only shows its toast once the page has been shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.Events
{
    public sealed class EventsSettingsViewModel : ViewModelBase
    {
        public override Task OnAppearingAsync(IDictionary<string, object?>? navParameters)
        {
            IsInitCompleted = true;

            return base.OnAppearingAsync(navParameters);
        }

        public override void OnDisappearing()
        {
            // Queues the list refresh on every exit, because the toggle setters write settings
            // without queuing anything themselves.
            NavigationHelper.Add(nameof(EventsListPage), NeedRefreshDataKey);

            base.OnDisappearing();
        }

        public ICommand GoToEventStatsCommand => CommandHelper.Create(() => NavigateTo(nameof(EventsStatsSettingsPage)));

        public ICommand GoToEventCategoriesCommand => CommandHelper.Create(() => NavigateTo(nameof(EventCategoriesSettingsPage)));

        public ICommand SelectNumberingCommand => CommandHelper.Create(OnSelectNumbering);

        private async Task OnSelectNumbering()
        {
            // InputTransparent doubles as a re-entry guard: a second tap while the popup is open
            // returns at once, and the flag is cleared only after the popup closes.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var popupConfig = new SingleSelectionPopupConfig(LocalizedResources.Settings_SleepNumbering)
            {
                WithConfirmation = false,
            };

            // Every enum value becomes an item, except Daily when days are calculated with
            // YesterdayDayEnd. The item equal to the current setting starts selected, so the user
            // sees the active choice.
            foreach (EventNumberingTypeEnum value in Enum.GetValues(typeof(EventNumberingTypeEnum)))
            {
                if (value == EventNumberingTypeEnum.Daily && AppSettings.DayCalculation == DayCalculationEnum.YesterdayDayEnd)
                {
                    continue;
                }

                popupConfig.Items.Add(new SelectableItem<EventNumberingTypeEnum>(
                     value,
                     LocalizationHelper.GetEventNumberingLocalization(value),
                     false)
                {
                    IsSelected = value == EventSettings.EventNumberingType,
                });
            }

            PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(popupConfig));
            if (result.IsConfirmed)
            {
                // The cast holds because every item added above is a SelectableItem of
                // EventNumberingTypeEnum.
                EventNumberingTypeEnum resultNum = ((ISelectable<EventNumberingTypeEnum>)result.Result!).Id;

                // Picking the value that is already set changes nothing and queues no refresh.
                if (EventSettings.EventNumberingType != resultNum)
                {
                    EventSettings.EventNumberingType = resultNum;
                    // NumberingTypeString is computed from the setting, so it needs an explicit
                    // notification to update the label.
                    OnPropertyChanged(nameof(NumberingTypeString));

                    NavigationHelper.Add(nameof(EventsListPage), NeedRefreshDataKey);
                }
            }

            InputTransparent = false;
        }

        public bool IsEnabled
        {
            get => EventSettings.ShowSleepEvents;
            set
            {
                EventSettings.ShowSleepEvents = value;
                OnPropertyChanged(nameof(IsEnabled));

                if (IsInitCompleted)
                {
                    // Shown on each change after appearing, so values applied while the page is
                    // being set up produce no toast.
                    ToastHelper.ShowInfo(LocalizedResources.Settings_Language_Warning);
                }
            }
        }

        /// <summary>
        /// Computed from the day calculation setting and never notified, so it is read when the
        /// page binds.
        /// </summary>
        public bool IsEventsFromYesterdayControlVisible => AppSettings.DayCalculation == DayCalculationEnum.YesterdayDayStart;
        public bool IsEventsFromYesterdayEnabled
        {
            get => EventSettings.ShowLastEventsForYesterday;
            set
            {
                EventSettings.ShowLastEventsForYesterday = value;
                OnPropertyChanged(nameof(IsEventsFromYesterdayEnabled));
            }
        }

        public bool IsTimeIndicatorsVisible
        {
            get => EventSettings.ShowTimeFromSleepStartAndEnd;
            set
            {
                EventSettings.ShowTimeFromSleepStartAndEnd = value;
                OnPropertyChanged(nameof(IsTimeIndicatorsVisible));
            }
        }

        public string NumberingTypeString => LocalizationHelper.GetEventNumberingLocalization(EventSettings.EventNumberingType);

        public TimeSpan EndInterval
        {
            // The interval is stored as a string and parsed on every read; the setter formats it
            // with ToTimeString, so reads return what was written only if the two helpers use the
            // same format.
            get => TimeSpanHelper.FromString(EventSettings.EventSettings_EndInterval);
            set
            {
                EventSettings.EventSettings_EndInterval = value.ToTimeString();
                OnPropertyChanged(nameof(EndInterval));
            }
        }
    }
}
