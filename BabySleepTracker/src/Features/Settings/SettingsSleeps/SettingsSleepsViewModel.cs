/*
 * Backs the sleep settings screen by reading and writing sleep-related preference values reached
 * through the static imports, then raising change notifications so bound labels, toggles and hints
 * update. Two commands open single-selection popups, one for day calculation and one for sleep
 * numbering. A confirmed change is saved and flags other pages for a data refresh through
 * NavigationHelper. Picking Midnight also moves Separate sleep numbering and SeparateByTime event
 * numbering to EndToEnd, and the numbering popup hides Separate while Midnight is active.
 * InputTransparent acts as a busy flag so a second tap is ignored while a popup is open.
 */
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using static BabySleepTracker.Infrastructure.Preferences.AppPreferences;
using static BabySleepTracker.Infrastructure.Preferences.SleepPreferences;
using static BabySleepTracker.Infrastructure.ViewModels.ViewModelBase;

namespace BabySleepTracker.Features.Settings.SettingsSleeps
{
    public sealed class SettingsSleepsViewModel : ViewModelBase
    {
        public override void OnDisappearing()
        {
            // Leaving this page flags the sleep list for refresh unconditionally, even if no
            // setting was touched.
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
            base.OnDisappearing();
        }

        #region Commands
        public ICommand GoToStatsCommand => CommandHelper.Create(() => NavigateTo("SettingsSleepsStatsPage"));
        
        public ICommand ShowCalculationTypeCommand => CommandHelper.Create(OnShowCalculationType);

        public ICommand ShowNumberingPopupCommand => CommandHelper.Create(OnShowNumberingPopup);
        #endregion

        #region Private
        /// <summary>
        /// Lists every SleepDayCalculationEnum value with the current one preselected, awaits the
        /// popup, and applies the choice only when it is confirmed and differs from the stored
        /// value. A tap that arrives while InputTransparent is already true returns at once.
        /// </summary>
        private async Task OnShowCalculationType()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            var config = new SingleSelectionPopupConfig(LocalizedResources.DayCalculation);

            foreach (SleepDayCalculationEnum dayCalcType in Enum.GetValues(typeof(SleepDayCalculationEnum)))
            {
                config.Items.Add(new SelectableItem<SleepDayCalculationEnum>(
                    dayCalcType,
                    L10nHelper.GetDayCalculationLocalization(dayCalcType),
                    false)
                {
                    IsSelected = DayCalculation == dayCalcType
                });
            }

            var result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(config));
            if (result.IsConfirmed)
            {
                // The popup hands back the chosen item as ISelectable; the cast recovers the enum
                // Id, matching the SelectableItem<SleepDayCalculationEnum> items added above.
                SleepDayCalculationEnum dayCalc = ((ISelectable<SleepDayCalculationEnum>)result.Result).Id;
                if (DayCalculation != dayCalc)
                {
                    DayCalculation = dayCalc;

                    // Midnight cannot be combined with Separate numbering, the same rule the
                    // numbering popup applies by hiding that option. So an existing Separate
                    // setting is replaced with EndToEnd, and event numbering set to SeparateByTime
                    // is likewise replaced with EndToEnd.
                    if (DayCalculation == SleepDayCalculationEnum.Midnight)
                    {
                        if (SleepNumberingType == SleepNumberingTypeEnum.Separate)
                        {
                            SleepNumberingType = SleepNumberingTypeEnum.EndToEnd;
                            // Only the sleep numbering label is shown on this page, so the event
                            // numbering change needs no notification here.
                            OnPropertyChanged(nameof(NumberingTypeString));
                        }

                        if (EventPreferences.EventNumberingType == EventNumberingTypeEnum.SeparateByTime)
                            EventPreferences.EventNumberingType = EventNumberingTypeEnum.EndToEnd;
                    }

                    // These five properties are all computed from DayCalculation and hold no value
                    // of their own. Without these calls the bound text, hint and option visibility
                    // would keep showing the previous mode.
                    OnPropertyChanged(nameof(SelectedDayCalculation));
                    OnPropertyChanged(nameof(DayCalculationHint));
                    OnPropertyChanged(nameof(IsLastSleepForPrevOptionVisible));
                    OnPropertyChanged(nameof(IsFirstWakeForTomorrowOptionVisible));
                    OnPropertyChanged(nameof(IsDayBorderOptionVisible));

                    // Changing the day boundary changes how sleeps and events are grouped, so the
                    // sleep list, event list and sleep stats pages are all flagged.
                    NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                    NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
                    NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
                }
            }

            // Cleared on every path, including cancel or no change, so the next tap can open a
            // popup again.
            InputTransparent = false;
        }

        /// <summary>
        /// Follows the same guard, select and confirm steps as the day calculation popup. While
        /// DayCalculation is Midnight, Separate is left out of the list. For example, with Midnight
        /// selected and EndToEnd stored, the user sees every numbering type except Separate.
        /// </summary>
        private async Task OnShowNumberingPopup()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            var config = new SingleSelectionPopupConfig(LocalizedResources.Settings_SleepNumbering);

            foreach (SleepNumberingTypeEnum numerationType in Enum.GetValues(typeof(SleepNumberingTypeEnum)))
            {
                if (numerationType == SleepNumberingTypeEnum.Separate
                    && DayCalculation == SleepDayCalculationEnum.Midnight)
                    continue;

                config.Items.Add(new SelectableItem<SleepNumberingTypeEnum>(
                    numerationType,
                    L10nHelper.GetSleepNumberingLocalization(numerationType),
                    false)
                {
                    IsSelected = SleepNumberingType == numerationType
                });
            }

            var result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(config));
            if (result.IsConfirmed)
            {
                SleepNumberingTypeEnum numerationType = ((ISelectable<SleepNumberingTypeEnum>)result.Result).Id;

                if (SleepNumberingType != numerationType)
                {
                    SleepNumberingType = numerationType;

                    OnPropertyChanged(nameof(NumberingTypeString));

                    // Numbering affects only the sleep list, so unlike a day calculation change
                    // the event and stats pages are not flagged.
                    NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                }
            }

            InputTransparent = false;
        }
        #endregion

        #region Prop
        #region DayCalculation
        public string SelectedDayCalculation => L10nHelper.GetDayCalculationLocalization(DayCalculation);

        public FormattedString DayCalculationHint
        {
            get
            {
                // Each day calculation value maps to its own description. A value with no arm
                // throws SwitchExpressionException, so a new enum member needs a matching arm
                // here.
                return DayCalculation switch
                {
                    SleepDayCalculationEnum.DayFirst => GetDayNightDescription(),
                    SleepDayCalculationEnum.Midnight => GetMidnightDescription(),
                    SleepDayCalculationEnum.NightFirst => GetNightDayDescription(),
                    _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(DayCalculation),
                };
            }
        }

        /// <summary>
        /// Reads and writes the stored preference directly and notifies its own binding. Unlike
        /// WithSleepPlanning, no page is flagged for refresh.
        /// </summary>
        public bool IsLastSleepForPrevEnabled
        {
            get => ShowLastSleepForYesterday;
            set
            {
                ShowLastSleepForYesterday = value;
                OnPropertyChanged(nameof(IsLastSleepForPrevEnabled));
            }
        }

        /// <summary>
        /// This option and the next two are hidden in Midnight mode. OnShowCalculationType
        /// re-notifies them after the mode changes.
        /// </summary>
        public bool IsLastSleepForPrevOptionVisible => DayCalculation != SleepDayCalculationEnum.Midnight;

        public bool IsFirstWakeForTomorrowEnabled
        {
            get => SleepList_ShowFirstWakeForTomorrow;
            set
            {
                SleepList_ShowFirstWakeForTomorrow = value;
                OnPropertyChanged(nameof(IsFirstWakeForTomorrowEnabled));
            }
        }

        public bool IsFirstWakeForTomorrowOptionVisible => DayCalculation != SleepDayCalculationEnum.Midnight;

        public bool IsDayBorderEnabled
        {
            get => ShowDayBorder;
            set
            {
                ShowDayBorder = value;
                OnPropertyChanged(nameof(IsDayBorderEnabled));
            }
        }

        public bool IsDayBorderOptionVisible => DayCalculation != SleepDayCalculationEnum.Midnight;
        #endregion

        #region SleepPlanning
        /// <summary>
        /// The property shares its name with the preference, so the accessors qualify
        /// AppPreferences. An unqualified name would call this property itself and recurse.
        /// </summary>
        public bool WithSleepPlanning
        {
            get => AppPreferences.WithSleepPlanning;
            set
            {
                AppPreferences.WithSleepPlanning = value;

                OnPropertyChanged(nameof(WithSleepPlanning));

                // Planning changes what the sleep list shows, so that page reloads on its next
                // appearance.
                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
            }
        }
        #endregion

        #region Numbering
        /// <summary>
        /// Recomputed on every read; OnShowNumberingPopup and OnShowCalculationType notify it
        /// whenever SleepNumberingType changes.
        /// </summary>
        public string NumberingTypeString => L10nHelper.GetSleepNumberingLocalization(SleepNumberingType);
        #endregion
        #endregion

        #region Other
        /// <summary>
        /// Text for DayFirst, taken from the FromDaySleep resources: three paragraphs, each pair
        /// split by two LineBreaks, which leaves a blank line between them.
        /// </summary>
        private static FormattedString GetDayNightDescription()
        {
            return new FormattedString()
            {
                Spans =
                {
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromDaySleep_Description1, FontSizes.Body),
                    new LineBreak(), new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromDaySleep_Description2, FontSizes.Body),
                    new LineBreak(), new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromDaySleep_Description3, FontSizes.Body)
                }
            };
        }

        /// <summary>
        /// Text for NightFirst: two paragraphs separated by a blank line.
        /// </summary>
        private static FormattedString GetNightDayDescription()
        {
            return new FormattedString()
            {
                Spans =
                {
                    SpanFactory.Default(LocalizedResources.DayCalculation_NightFirst_Description1, FontSizes.Body),
                    new LineBreak(), new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_NightFirst_Description2, FontSizes.Body)
                }
            };
        }

        /// <summary>
        /// Text for Midnight: three paragraphs in the same body font size and blank-line layout as
        /// the DayFirst description.
        /// </summary>
        private static FormattedString GetMidnightDescription()
        {
            return new FormattedString()
            {
                Spans =
                {
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromMidnight_Description1, FontSizes.Body),
                    new LineBreak(), new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromMidnight_Description2, FontSizes.Body),
                    new LineBreak(), new LineBreak(),
                    SpanFactory.Default(LocalizedResources.DayCalculation_FromMidnight_Description3, FontSizes.Body)
                }
            };
        }
        #endregion
    }
}
