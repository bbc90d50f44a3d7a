/*
 * Drives the startup screen where the user picks how sleep days are counted and then moves on to
 * the main page. The choice lives only in AppPreferences.DayCalculation, so the selection popup
 * writes there. SelectedDayCalculation and Description read it back on every get, with no copy
 * kept in the view model. InputTransparent is set for the length of either command, which keeps
 * taps from starting a second command while one is still running. Confirming swaps the
 * application's root page for the one MainPageFactory builds.
 */
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BabySleepTracker.Features.AppStartup.StartupDayCalculation
{
    public sealed class StartupDayCalculationViewModel : ViewModelBase
    {
        /// <summary>
        /// Both getters call CommandHelper.Create each time they are read rather than returning a
        /// stored command.
        /// </summary>
        public ICommand ShowCalculationTypeCommand => CommandHelper.Create(OnShowCalculationType);
        public ICommand ConfirmCommand => CommandHelper.Create(OnConfirm);

        private async Task OnShowCalculationType()
        {
            // InputTransparent doubles as a busy flag shared with OnConfirm, so a tap while the
            // popup is open or a page is loading is ignored.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var selectedConfig = new SingleSelectionPopupConfig(LocalizedResources.DayCalculation);
            // Every enum value becomes one popup item, in Enum.GetValues order, and only the value
            // matching the stored preference starts selected.
            foreach (SleepDayCalculationEnum dayCalculation in Enum.GetValues(typeof(SleepDayCalculationEnum)))
            {
                var title = L10nHelper.GetDayCalculationLocalization(dayCalculation);
                var isSelected = AppPreferences.DayCalculation == dayCalculation;
                var item = new SelectableItem<SleepDayCalculationEnum>(dayCalculation, title)
                {
                    IsSelected = isSelected
                };
                selectedConfig.Items.Add(item);
            }

            var result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(selectedConfig));
            // A cancelled popup leaves the preference and the bound text untouched.
            if (result.IsConfirmed)
            {
                // The cast holds because every item added above is a
                // SelectableItem<SleepDayCalculationEnum>.
                var selectedDayCalculation = ((ISelectable<SleepDayCalculationEnum>)result.Result).Id;
                // Picking the already stored value skips the write and the change notifications.
                if (AppPreferences.DayCalculation != selectedDayCalculation)
                {
                    AppPreferences.DayCalculation = selectedDayCalculation;
                    // Both properties are computed from AppPreferences on read and have no backing
                    // field, so bound views only refresh when these notifications are raised by
                    // hand.
                    OnPropertyChanged(nameof(SelectedDayCalculation));
                    OnPropertyChanged(nameof(Description));
                }
            }

            InputTransparent = false;
        }

        private async Task OnConfirm()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // The page is fully built before it replaces MainPage, so this screen stays visible,
            // and input stays blocked, until loading finishes.
            Application.Current.MainPage = await MainPageFactory.GetMainPageAsync();

            InputTransparent = false;
        }

        /// <summary>
        /// A new FormattedString is built on each read: a bold header, four LineBreak spans, then
        /// the secondary body text.
        /// </summary>
        public FormattedString TopText => new FormattedString
        {
            Spans =
            {
                SpanFactory.Primary(LocalizedResources.Startup_DayCalculation_Text_0, FontSizes.Header, fontAttributes: FontAttributes.Bold),
                new LineBreak(4),
                new LineBreak(4),
                new LineBreak(4),
                new LineBreak(4),
                SpanFactory.Secondary(LocalizedResources.Startup_DayCalculation_Text_1, FontSizes.Body)
            }
        };

        public string SelectedDayCalculation => L10nHelper.GetDayCalculationLocalization(AppPreferences.DayCalculation);

        public FormattedString Description
        {
            get
            {
                // Each enum value maps to its own builder, for example Midnight goes to
                // GetMidnightDescription.
                switch (AppPreferences.DayCalculation)
                {
                    case SleepDayCalculationEnum.DayFirst:
                        return GetDayNightDescription();
                    case SleepDayCalculationEnum.Midnight:
                        return GetMidnightDescription();
                    case SleepDayCalculationEnum.NightFirst:
                        return GetNightDayDescription();
                    default:
                        // Any other value shows no description; the string converts implicitly to
                        // an empty FormattedString.
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Three paragraphs, each pair separated by two LineBreak spans.
        /// </summary>
        private static FormattedString GetDayNightDescription() =>
            new FormattedString
            {
                Spans =
                {
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromDaySleep_Description1, FontSizes.Body),
                    new LineBreak(),
                    new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromDaySleep_Description2, FontSizes.Body),
                    new LineBreak(),
                    new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromDaySleep_Description3, FontSizes.Body)
                }
            };

        /// <summary>
        /// Only two paragraphs, unlike the other two descriptions.
        /// </summary>
        private static FormattedString GetNightDayDescription() =>
            new FormattedString
            {
                Spans =
                {
                    SpanFactory.Default(LocalizedResources.DayCalculation_NightFirst_Description1, FontSizes.Body),
                    new LineBreak(),
                    new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_NightFirst_Description2, FontSizes.Body)
                }
            };

        /// <summary>
        /// Same three-paragraph layout as GetDayNightDescription, using the FromMidnight resource
        /// texts.
        /// </summary>
        private static FormattedString GetMidnightDescription() =>
            new FormattedString
            {
                Spans =
                {
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromMidnight_Description1, FontSizes.Body),
                    new LineBreak(),
                    new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromMidnight_Description2, FontSizes.Body),
                    new LineBreak(),
                    new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromMidnight_Description3, FontSizes.Body)
                }
            };
    }
}
