/*
 * Lets the user choose which chart series (total sleep, night sleep, day sleep and wake) are
 * shown, whether each also appears for the last period, and whether it gets labels. Every property
 * reads and writes ChartPreferences directly, so each toggle is stored at once with no separate
 * save step. The constructor snapshots all twelve stored values. On disappearing, HasChanges
 * compares that snapshot with the current preferences, and only if something differs is the stats
 * page flagged to refresh.
 */
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Features.Settings.SettingsChart
{
    /// <summary>
    /// Has no backing state for the bound properties: ChartPreferences is the single source of
    /// truth, and the readonly fields below serve only as the baseline for change detection.
    /// </summary>
    public sealed class ChartSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Baseline values captured once in the constructor and never updated, so a change is
        /// measured against the moment this view model was created, not against the last toggle.
        /// </summary>
        private readonly bool _isTotalSleepVisible;
        private readonly bool _isTotalSleepForLastPeriodVisible;
        private readonly bool _withTotalSleepLabels;

        private readonly bool _isNightSleepVisible;
        private readonly bool _isNightSleepForLastPeriodVisible;
        private readonly bool _withNightSleepLabels;

        private readonly bool _isDaySleepVisible;
        private readonly bool _isDaySleepForLastPeriodVisible;
        private readonly bool _withDaySleepLabels;

        private readonly bool _isWakeVisible;
        private readonly bool _isWakeForLastPeriodVisible;
        private readonly bool _withWakeLabels;

        /// <summary>
        /// Runs when the page goes away. If any preference differs from the baseline, it calls
        /// NavigationHelper.Add with "SleepStatsPage" and NeedRefreshDataKey before the base
        /// handling, so an unchanged visit adds no refresh entry.
        /// </summary>
        public override void OnDisappearing()
        {
            if (HasChanges())
            {
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            }

            base.OnDisappearing();
        }

        /// <summary>
        /// Must read every preference before any setter runs; otherwise the baseline would already
        /// include the user's edits and HasChanges would miss them.
        /// </summary>
        public ChartSettingsViewModel()
        {
            _isTotalSleepVisible = ChartPreferences.IsTotalSleepVisible;
            _isTotalSleepForLastPeriodVisible = ChartPreferences.IsTotalSleepForLastPeriodVisible;
            _withTotalSleepLabels = ChartPreferences.IsTotalSleepLabelsVisible;

            _isNightSleepVisible = ChartPreferences.IsNightSleepVisible;
            _isNightSleepForLastPeriodVisible = ChartPreferences.IsNightSleepForLastPeriodVisible;
            _withNightSleepLabels = ChartPreferences.IsNightSleepLabelsVisible;

            _isDaySleepVisible = ChartPreferences.IsDaySleepVisible;
            _isDaySleepForLastPeriodVisible = ChartPreferences.IsDaySleepForLastPeriodVisible;
            _withDaySleepLabels = ChartPreferences.IsDaySleepLabelsVisible;

            _isWakeVisible = ChartPreferences.IsWakeVisible;
            _isWakeForLastPeriodVisible = ChartPreferences.IsWakeForLastPeriodVisible;
            _withWakeLabels = ChartPreferences.IsWakeLabelsVisible;
        }

        /// <summary>
        /// The getter returns the stored preference rather than a cached field, so the UI always
        /// shows what was last written through any path.
        /// </summary>
        public bool IsTotalSleepVisible
        {
            get => ChartPreferences.IsTotalSleepVisible;
            set
            {
                // The preference is written before PropertyChanged is raised, so a binding that
                // re-reads the getter in response sees the new value.
                ChartPreferences.IsTotalSleepVisible = value;
                OnPropertyChanged(nameof(IsTotalSleepVisible));

                // Turning the series off also clears its last-period and label options through
                // their own setters, each raising its own PropertyChanged. For example, with all
                // three true, setting this to false leaves all three false. Turning it back on
                // does not restore the other two.
                if (!value)
                {
                    IsTotalSleepForLastPeriodVisible = false;
                    IsTotalSleepLabelsVisible = false;
                }
            }
        }
        /// <summary>
        /// Writes the preference without consulting IsTotalSleepVisible; the only link between the
        /// two is the clearing done in the parent setter.
        /// </summary>
        public bool IsTotalSleepForLastPeriodVisible
        {
            get => ChartPreferences.IsTotalSleepForLastPeriodVisible;
            set
            {
                ChartPreferences.IsTotalSleepForLastPeriodVisible = value;
                OnPropertyChanged(nameof(IsTotalSleepForLastPeriodVisible));
            }
        }

        public bool IsTotalSleepLabelsVisible
        {
            get => ChartPreferences.IsTotalSleepLabelsVisible;
            set
            {
                ChartPreferences.IsTotalSleepLabelsVisible = value;
                OnPropertyChanged(nameof(IsTotalSleepLabelsVisible));
            }
        }

        /// <summary>
        /// Same write-then-notify pattern and off-cascade as IsTotalSleepVisible, applied to the
        /// night sleep series.
        /// </summary>
        public bool IsNightSleepVisible
        {
            get => ChartPreferences.IsNightSleepVisible;
            set
            {
                ChartPreferences.IsNightSleepVisible = value;
                OnPropertyChanged(nameof(IsNightSleepVisible));

                if (!value)
                {
                    IsNightSleepForLastPeriodVisible = false;
                    IsNightSleepLabelsVisible = false;
                }
            }
        }
        public bool IsNightSleepForLastPeriodVisible
        {
            get => ChartPreferences.IsNightSleepForLastPeriodVisible;
            set
            {
                ChartPreferences.IsNightSleepForLastPeriodVisible = value;
                OnPropertyChanged(nameof(IsNightSleepForLastPeriodVisible));
            }
        }

        public bool IsNightSleepLabelsVisible
        {
            get => ChartPreferences.IsNightSleepLabelsVisible;
            set
            {
                ChartPreferences.IsNightSleepLabelsVisible = value;
                OnPropertyChanged(nameof(IsNightSleepLabelsVisible));
            }
        }

        /// <summary>
        /// Same pattern and off-cascade, applied to the day sleep series.
        /// </summary>
        public bool IsDaySleepVisible
        {
            get => ChartPreferences.IsDaySleepVisible;
            set
            {
                ChartPreferences.IsDaySleepVisible = value;
                OnPropertyChanged(nameof(IsDaySleepVisible));

                if (!value)
                {
                    IsDaySleepForLastPeriodVisible = false;
                    IsDaySleepLabelsVisible = false;
                }
            }
        }
        public bool IsDaySleepForLastPeriodVisible
        {
            get => ChartPreferences.IsDaySleepForLastPeriodVisible;
            set
            {
                ChartPreferences.IsDaySleepForLastPeriodVisible = value;
                OnPropertyChanged(nameof(IsDaySleepForLastPeriodVisible));
            }
        }

        public bool IsDaySleepLabelsVisible
        {
            get => ChartPreferences.IsDaySleepLabelsVisible;
            set
            {
                ChartPreferences.IsDaySleepLabelsVisible = value;
                OnPropertyChanged(nameof(IsDaySleepLabelsVisible));
            }
        }

        /// <summary>
        /// Same pattern and off-cascade, applied to the wake series.
        /// </summary>
        public bool IsWakeVisible
        {
            get => ChartPreferences.IsWakeVisible;
            set
            {
                ChartPreferences.IsWakeVisible = value;
                OnPropertyChanged(nameof(IsWakeVisible));

                if (!value)
                {
                    IsWakeForLastPeriodVisible = false;
                    IsWakeLabelsVisible = false;
                }
            }
        }
        public bool IsWakeForLastPeriodVisible
        {
            get => ChartPreferences.IsWakeForLastPeriodVisible;
            set
            {
                ChartPreferences.IsWakeForLastPeriodVisible = value;
                OnPropertyChanged(nameof(IsWakeForLastPeriodVisible));
            }
        }

        public bool IsWakeLabelsVisible
        {
            get => ChartPreferences.IsWakeLabelsVisible;
            set
            {
                ChartPreferences.IsWakeLabelsVisible = value;
                OnPropertyChanged(nameof(IsWakeLabelsVisible));
            }
        }

        /// <summary>
        /// Compares the net state of all twelve values against the baseline, not the number of
        /// toggles. For example, switching IsWakeVisible from true to false and back to true
        /// returns false, so no refresh is requested. Switching it from true to false alone returns
        /// true. That in turn also clears the two wake sub-options, so they may differ from the
        /// baseline as well.
        /// </summary>
        private bool HasChanges()
        {
            return _isTotalSleepVisible != ChartPreferences.IsTotalSleepVisible
                  || _isTotalSleepForLastPeriodVisible != ChartPreferences.IsTotalSleepForLastPeriodVisible
                  || _withTotalSleepLabels != ChartPreferences.IsTotalSleepLabelsVisible

                  || _isNightSleepVisible != ChartPreferences.IsNightSleepVisible
                  || _isNightSleepForLastPeriodVisible != ChartPreferences.IsNightSleepForLastPeriodVisible
                  || _withNightSleepLabels != ChartPreferences.IsNightSleepLabelsVisible

                  || _isDaySleepVisible != ChartPreferences.IsDaySleepVisible
                  || _isDaySleepForLastPeriodVisible != ChartPreferences.IsDaySleepForLastPeriodVisible
                  || _withDaySleepLabels != ChartPreferences.IsDaySleepLabelsVisible

                  || _isWakeVisible != ChartPreferences.IsWakeVisible
                  || _isWakeForLastPeriodVisible != ChartPreferences.IsWakeForLastPeriodVisible
                  || _withWakeLabels != ChartPreferences.IsWakeLabelsVisible;
        }
    }
}
