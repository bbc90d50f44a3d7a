/*
 * Edits a single ratio diagram option, whether empty days are removed, writing straight to
 * RatioDiagramSettings. The value at construction is kept, and when the page disappears,
 * SleepStatsPage is flagged with NeedRefreshDataKey only if the option now differs from it.
 */
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Areas.Settings.ViewModels.Reports
{
    public sealed class RatioDiagramSettingsViewModel : ViewModelBase
    {
        private readonly bool _ratioDiagramRemoveEmptyDaysOriginal;

        public override void OnDisappearing()
        {
            if (RemoveEmptyDays != _ratioDiagramRemoveEmptyDaysOriginal)
            {
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            }

            base.OnDisappearing();
        }

        public RatioDiagramSettingsViewModel()
        {
            // The snapshot is read through the property, so it matches what the getter reports.
            _ratioDiagramRemoveEmptyDaysOriginal = RemoveEmptyDays;
        }

        public bool RemoveEmptyDays
        {
            get => RatioDiagramSettings.RatioDiagramRemoveEmptyDays;
            set
            {
                RatioDiagramSettings.RatioDiagramRemoveEmptyDays = value;
                OnPropertyChanged(nameof(RemoveEmptyDays));
            }
        }
    }
}
