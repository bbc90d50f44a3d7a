/*
 * Backs the sleep-list settings screen by reading and writing shared settings stores (AppSettings,
 * SleepListPreferences, NightTimeHelper, EventSettings) directly, so it holds no state of its own
 * beyond the busy flag. Its properties raise change notifications so bound views update. Two popup
 * commands let the user pick the day-calculation mode and the sleep numbering type. Both use
 * InputTransparent as a busy guard, so a second tap while a popup is open does nothing. Switching
 * the mode can force the numbering settings to compatible values and hides three midnight-only
 * options. Changes are passed to other pages by adding a refresh key for each page through
 * NavigationHelper.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using CommandHelper = BabySleepTracker.Infrastructure.Helpers.CommandHelper;

namespace BabySleepTracker.Areas.Settings.Sleeps;

public sealed class SleepListSettingsViewModel : ViewModelBase
{
    public override void OnDisappearing()
    {
        // Leaving the page always queues a sleep-list refresh, so changes made through the toggle
        // setters, which do not queue one themselves, still reach that page.
        NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);

        base.OnDisappearing();
    }

    public bool IsRuStore => AppFeatureHelper.IsRuStore;

    public ICommand GoToStatsCommand => CommandHelper.Create(() => NavigateTo("SleepsStatsSettingsPage"));

    public ICommand ShowCalculationTypeCommand => CommandHelper.Create(OnShowCalculationType);
    public string SelectedDayCalculation => LocalizationHelper.GetDayCalculationLocalization(AppSettings.DayCalculation);
    /// <summary>
    /// FromMidnight gets the midnight text, and every other mode value gets the day-sleep text.
    /// </summary>
    public FormattedString DayCalculationHint =>
        AppSettings.DayCalculation == DayCalculationEnum.FromMidnight
            ? GetByMidnightDescription()
            : GetByDaySleepDescription();

    /// <summary>
    /// The value lives in NightTimeHelper, so it is shared with the rest of the app. The setter
    /// also notifies DayTimeStartMinutes because that property is derived from the same value.
    /// </summary>
    public TimeSpan DayTimeStart
    {
        get => NightTimeHelper.DayTimeStart;
        set
        {
            NightTimeHelper.DayTimeStart = value;
            OnPropertyChanged(nameof(DayTimeStart));
            OnPropertyChanged(nameof(DayTimeStartMinutes));
        }
    }

    public TimeSpan DayTimeEnd
    {
        get => NightTimeHelper.DayTimeEnd;
        set
        {
            NightTimeHelper.DayTimeEnd = value;
            OnPropertyChanged(nameof(DayTimeEnd));
            OnPropertyChanged(nameof(DayTimeEndMinutes));
        }
    }

    /// <summary>
    /// These are whole minutes since midnight, truncated: 07:30:45 gives 450.
    /// </summary>
    public int DayTimeStartMinutes => (int)NightTimeHelper.DayTimeStart.TotalMinutes;
    public int DayTimeEndMinutes => (int)NightTimeHelper.DayTimeEnd.TotalMinutes;

    public bool IsLastSleepForPrevEnabled
    {
        get => SleepListPreferences.ShowLastSleepForYesterday;
        set
        {
            SleepListPreferences.ShowLastSleepForYesterday = value;
            OnPropertyChanged(nameof(IsLastSleepForPrevEnabled));
        }
    }
    /// <summary>
    /// This option and the two below are shown only in FromMidnight mode. OnShowCalculationType
    /// raises all three when the mode changes, because nothing else would refresh their visibility.
    /// </summary>
    public bool IsLastSleepForPrevOptionVisible => AppSettings.DayCalculation == DayCalculationEnum.FromMidnight;

    public bool IsFirstWakeForTomorrowEnabled
    {
        get => SleepListPreferences.SleepList_ShowFirstWakeForTomorrow;
        set
        {
            SleepListPreferences.SleepList_ShowFirstWakeForTomorrow = value;
            OnPropertyChanged(nameof(IsFirstWakeForTomorrowEnabled));
        }
    }
    public bool IsFirstWakeForTomorrowOptionVisible => AppSettings.DayCalculation == DayCalculationEnum.FromMidnight;

    public bool IsDayBorderEnabled
    {
        get => SleepListPreferences.ShowDayBorder;
        set
        {
            SleepListPreferences.ShowDayBorder = value;
            OnPropertyChanged(nameof(IsDayBorderEnabled));
        }
    }
    public bool IsDayBorderOptionVisible => AppSettings.DayCalculation == DayCalculationEnum.FromMidnight;

    /// <summary>
    /// Unlike the other toggles, this setter queues the sleep-list refresh immediately instead of
    /// waiting for the page to disappear.
    /// </summary>
    public bool WithSleepPlanning
    {
        get => AppSettings.WithSleepPlanning;
        set
        {
            AppSettings.WithSleepPlanning = value;
            OnPropertyChanged(nameof(WithSleepPlanning));
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
        }
    }

    /// <summary>
    /// Shows a single-choice popup of all day-calculation modes with the current one preselected.
    /// It applies the choice only if it differs from the current mode, then fixes dependent
    /// settings, notifies bound properties and queues refreshes.
    /// </summary>
    private async Task OnShowCalculationType()
    {
        // This is a re-entry guard: a tap that arrives while a popup from this screen is open is
        // dropped.
        if (InputTransparent)
        {
            return;
        }

        InputTransparent = true;

        var config = new SingleSelectionPopupConfig(LocalizedResources.DayCalculation)
        {
            WithConfirmation = false
        };

        foreach (var enumItem in (DayCalculationEnum[])Enum.GetValues(typeof(DayCalculationEnum)))
        {
            config.Items.Add(new SelectableItem<DayCalculationEnum>(
                enumItem,
                LocalizationHelper.GetDayCalculationLocalization(enumItem),
                false)
            {
                IsSelected = AppSettings.DayCalculation == enumItem
            });
        }

        var popupResult = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(config));
        // On a cancelled popup, or when the same mode is picked again, nothing changes except that
        // the busy flag is cleared.
        if (popupResult.IsConfirmed)
        {
            var selected = ((ISelectable<DayCalculationEnum>)popupResult.Result).Id;
            if (AppSettings.DayCalculation != selected)
            {
                AppSettings.DayCalculation = selected;

                // FromDaySleep mode does not keep Separate sleep numbering or WithinTheDay event
                // numbering. These are moved to EndToEnd and FromAppBeginning here, and
                // OnShowNumberingPopup hides Separate in this mode, so the two paths agree.
                if (AppSettings.DayCalculation == DayCalculationEnum.FromDaySleep)
                {
                    if (SleepListPreferences.SleepNumberingType == SleepNumberingTypeEnum.Separate)
                    {
                        SleepListPreferences.SleepNumberingType = SleepNumberingTypeEnum.EndToEnd;
                    }
                    if (EventSettings.EventNumberingType == EventNumberingTypeEnum.WithinTheDay)
                    {
                        EventSettings.EventNumberingType = EventNumberingTypeEnum.FromAppBeginning;
                    }
                }

                // NumberingTypeString is included because the numbering type may have been changed
                // just above.
                OnPropertyChanged(nameof(SelectedDayCalculation));
                OnPropertyChanged(nameof(DayCalculationHint));
                OnPropertyChanged(nameof(IsLastSleepForPrevOptionVisible));
                OnPropertyChanged(nameof(IsFirstWakeForTomorrowOptionVisible));
                OnPropertyChanged(nameof(IsDayBorderOptionVisible));
                OnPropertyChanged(nameof(NumberingTypeString));

                // The mode affects how days are grouped, so the sleep list, event list and stats
                // pages are all marked for refresh.
                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                NavigationHelper.Add("EventsListPage", NeedRefreshDataKey);
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            }
        }

        InputTransparent = false;
    }

    public string NumberingTypeString => LocalizationHelper.GetSleepNumberingLocalization(SleepListPreferences.SleepNumberingType);
    public ICommand ShowNumberingPopupCommand => CommandHelper.Create(OnShowNumberingPopup);
    /// <summary>
    /// Works like OnShowCalculationType but for the sleep numbering type. Only the sleep list needs
    /// refreshing afterwards.
    /// </summary>
    private async Task OnShowNumberingPopup()
    {
        if (InputTransparent)
        {
            return;
        }

        InputTransparent = true;

        var config = new SingleSelectionPopupConfig(LocalizedResources.Settings_SleepNumbering)
        {
            WithConfirmation = false
        };

        foreach (var enumItem in (SleepNumberingTypeEnum[])Enum.GetValues(typeof(SleepNumberingTypeEnum)))
        {
            // Separate is not offered in FromDaySleep mode, which matches the forced switch to
            // EndToEnd in OnShowCalculationType.
            if (enumItem == SleepNumberingTypeEnum.Separate && AppSettings.DayCalculation == DayCalculationEnum.FromDaySleep)
            {
                continue;
            }

            config.Items.Add(new SelectableItem<SleepNumberingTypeEnum>(
                enumItem,
                LocalizationHelper.GetSleepNumberingLocalization(enumItem),
                false)
            {
                IsSelected = SleepListPreferences.SleepNumberingType == enumItem
            });
        }

        var popupResult = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(config));
        if (popupResult.IsConfirmed)
        {
            var selected = ((ISelectable<SleepNumberingTypeEnum>)popupResult.Result).Id;
            if (SleepListPreferences.SleepNumberingType != selected)
            {
                SleepListPreferences.SleepNumberingType = selected;

                OnPropertyChanged(nameof(NumberingTypeString));
                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
            }
        }

        InputTransparent = false;
    }

    #region descriptions

    /// <summary>
    /// Builds three localized paragraphs separated by blank lines, with two LineBreaks between each
    /// pair. GetByMidnightDescription follows the same layout.
    /// </summary>
    private static FormattedString GetByDaySleepDescription()
    {
        return new FormattedString
        {
            Spans =
            {
                new Span().Text(LocalizedResources.DayCalculation_FromDaySleep_Description1),
                new LineBreak(),
                new LineBreak(),
                new Span().Text(LocalizedResources.DayCalculation_FromDaySleep_Description2),
                new LineBreak(),
                new LineBreak(),
                new Span().Text(LocalizedResources.DayCalculation_FromDaySleep_Description3)
            }
        };
    }

    private static FormattedString GetByMidnightDescription()
    {
        return new FormattedString
        {
            Spans =
            {
                new Span().Text(LocalizedResources.DayCalculation_FromMidnight_Description1),
                new LineBreak(),
                new LineBreak(),
                new Span().Text(LocalizedResources.DayCalculation_FromMidnight_Description2),
                new LineBreak(),
                new LineBreak(),
                new Span().Text(LocalizedResources.DayCalculation_FromMidnight_Description3)
            }
        };
    }

    #endregion
}
