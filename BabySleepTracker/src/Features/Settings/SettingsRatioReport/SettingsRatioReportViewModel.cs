/*
 * Backs the ratio report settings with one toggle stored in RatioDiagramPreferences and remembers
 * its value at construction; when the view disappears with a different value, it queues a refresh
 * flag for SleepStatsPage through NavigationHelper.
 */
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Features.Settings.SettingsRatioReport;

public sealed class SettingsRatioReportViewModel : ViewModelBase
{
    #region Fields

    private readonly bool _ratioDiagramRemoveEmptyDaysOriginal;

    #endregion Fields

    public override void OnDisappearing()
    {
        // Because this compares against the snapshot rather than counting changes, toggling off
        // and back on queues no refresh.
        if (RemoveEmptyDays != _ratioDiagramRemoveEmptyDaysOriginal)
        {
            NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
        }

        base.OnDisappearing();
    }

    public SettingsRatioReportViewModel()
    {
        _ratioDiagramRemoveEmptyDaysOriginal = RemoveEmptyDays;
    }

    public bool RemoveEmptyDays
    {
        get => RatioDiagramPreferences.RatioDiagramRemoveEmptyDays;
        set
        {
            RatioDiagramPreferences.RatioDiagramRemoveEmptyDays = value;
            OnPropertyChanged();
        }
    }
}
