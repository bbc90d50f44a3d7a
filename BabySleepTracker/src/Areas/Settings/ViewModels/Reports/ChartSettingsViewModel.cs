/*
 * Edits chart display options for four series: total sleep, night sleep, day sleep and wake. Each
 * series has a visibility flag, a last-period flag and a labels flag, and every one is read and
 * written directly in ChartSettings with no local copy. The constructor snapshots all twelve
 * values. Each setter writes straight to ChartSettings and raises its own change notification, and
 * switching a series off also clears its two dependent flags. When the page disappears, the
 * snapshot is compared with the current settings, and if anything differs, SleepStatsPage is
 * flagged with NeedRefreshDataKey through NavigationHelper.
 */
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Areas.Settings.ViewModels.Reports
{
    public sealed class ChartSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// These hold the values from construction time and are read only by HasChanges. They are
        /// never updated, so the comparison is always against the state when the page was opened.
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
        /// HasChanges runs before base.OnDisappearing, so the stats page is asked to refresh only
        /// when the net result differs from the snapshot. Toggling a flag and toggling it back
        /// leaves no refresh request.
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
        /// The snapshot must be taken before any setter runs, because the setters write
        /// ChartSettings immediately and a later read would already include edits.
        /// </summary>
        public ChartSettingsViewModel()
        {
            // Сохраняем начальные значения
            _isTotalSleepVisible = ChartSettings.IsTotalSleepVisible;
            _isTotalSleepForLastPeriodVisible = ChartSettings.IsTotalSleepForLastPeriodVisible;
            _withTotalSleepLabels = ChartSettings.IsTotalSleepLabelsVisible;

            _isNightSleepVisible = ChartSettings.IsNightSleepVisible;
            _isNightSleepForLastPeriodVisible = ChartSettings.IsNightSleepForLastPeriodVisible;
            _withNightSleepLabels = ChartSettings.IsNightSleepLabelsVisible;

            _isDaySleepVisible = ChartSettings.IsDaySleepVisible;
            _isDaySleepForLastPeriodVisible = ChartSettings.IsDaySleepForLastPeriodVisible;
            _withDaySleepLabels = ChartSettings.IsDaySleepLabelsVisible;

            _isWakeVisible = ChartSettings.IsWakeVisible;
            _isWakeForLastPeriodVisible = ChartSettings.IsWakeForLastPeriodVisible;
            _withWakeLabels = ChartSettings.IsWakeLabelsVisible;
        }

        /// <summary>
        /// Setting true turns only this series on. Setting false also forces the last-period and
        /// labels flags off, and turning the series back on does not restore them.
        /// </summary>
        public bool IsTotalSleepVisible
        {
            get => ChartSettings.IsTotalSleepVisible;
            set
            {
                ChartSettings.IsTotalSleepVisible = value;
                OnPropertyChanged(nameof(IsTotalSleepVisible));

                if (!value)
                {
                    // The dependent flags are cleared through their property setters rather than
                    // ChartSettings, so each raises its own change notification for bound
                    // controls.
                    IsTotalSleepForLastPeriodVisible = false;
                    IsTotalSleepLabelsVisible = false;
                }
            }
        }

        /// <summary>
        /// This setter has no check of IsTotalSleepVisible; the only link between the two is the
        /// parent setter clearing this flag.
        /// </summary>
        public bool IsTotalSleepForLastPeriodVisible
        {
            get => ChartSettings.IsTotalSleepForLastPeriodVisible;
            set
            {
                ChartSettings.IsTotalSleepForLastPeriodVisible = value;
                OnPropertyChanged(nameof(IsTotalSleepForLastPeriodVisible));
            }
        }

        public bool IsTotalSleepLabelsVisible
        {
            get => ChartSettings.IsTotalSleepLabelsVisible;
            set
            {
                ChartSettings.IsTotalSleepLabelsVisible = value;
                OnPropertyChanged(nameof(IsTotalSleepLabelsVisible));
            }
        }

        /// <summary>
        /// Same cascade as IsTotalSleepVisible, applied to the night-sleep last-period and labels
        /// flags.
        /// </summary>
        public bool IsNightSleepVisible
        {
            get => ChartSettings.IsNightSleepVisible;
            set
            {
                ChartSettings.IsNightSleepVisible = value;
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
            get => ChartSettings.IsNightSleepForLastPeriodVisible;
            set
            {
                ChartSettings.IsNightSleepForLastPeriodVisible = value;
                OnPropertyChanged(nameof(IsNightSleepForLastPeriodVisible));
            }
        }

        public bool IsNightSleepLabelsVisible
        {
            get => ChartSettings.IsNightSleepLabelsVisible;
            set
            {
                ChartSettings.IsNightSleepLabelsVisible = value;
                OnPropertyChanged(nameof(IsNightSleepLabelsVisible));
            }
        }

        /// <summary>
        /// Same cascade for day sleep: switching it off clears its last-period and labels flags.
        /// </summary>
        public bool IsDaySleepVisible
        {
            get => ChartSettings.IsDaySleepVisible;
            set
            {
                ChartSettings.IsDaySleepVisible = value;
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
            get => ChartSettings.IsDaySleepForLastPeriodVisible;
            set
            {
                ChartSettings.IsDaySleepForLastPeriodVisible = value;
                OnPropertyChanged(nameof(IsDaySleepForLastPeriodVisible));
            }
        }

        public bool IsDaySleepLabelsVisible
        {
            get => ChartSettings.IsDaySleepLabelsVisible;
            set
            {
                ChartSettings.IsDaySleepLabelsVisible = value;
                OnPropertyChanged(nameof(IsDaySleepLabelsVisible));
            }
        }

        /// <summary>
        /// Same cascade for the wake series: switching it off clears IsWakeForLastPeriodVisible and
        /// IsWakeLabelsVisible.
        /// </summary>
        public bool IsWakeVisible
        {
            get => ChartSettings.IsWakeVisible;
            set
            {
                ChartSettings.IsWakeVisible = value;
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
            get => ChartSettings.IsWakeForLastPeriodVisible;
            set
            {
                ChartSettings.IsWakeForLastPeriodVisible = value;
                OnPropertyChanged(nameof(IsWakeForLastPeriodVisible));
            }
        }

        public bool IsWakeLabelsVisible
        {
            get => ChartSettings.IsWakeLabelsVisible;
            set
            {
                ChartSettings.IsWakeLabelsVisible = value;
                OnPropertyChanged(nameof(IsWakeLabelsVisible));
            }
        }

        /// <summary>
        /// Compares all twelve snapshot fields with ChartSettings and returns true at the first
        /// difference. Example: the page opens with total sleep, its last-period flag and its
        /// labels flag all true. The user switches total sleep off and then on again.
        /// IsTotalSleepVisible now matches the snapshot, but the two cleared flags read false, so
        /// the result is true.
        /// </summary>
        private bool HasChanges()
        {
            return (_isTotalSleepVisible != ChartSettings.IsTotalSleepVisible)
                   || (_isTotalSleepForLastPeriodVisible != ChartSettings.IsTotalSleepForLastPeriodVisible)
                   || (_withTotalSleepLabels != ChartSettings.IsTotalSleepLabelsVisible)

                   || (_isNightSleepVisible != ChartSettings.IsNightSleepVisible)
                   || (_isNightSleepForLastPeriodVisible != ChartSettings.IsNightSleepForLastPeriodVisible)
                   || (_withNightSleepLabels != ChartSettings.IsNightSleepLabelsVisible)

                   || (_isDaySleepVisible != ChartSettings.IsDaySleepVisible)
                   || (_isDaySleepForLastPeriodVisible != ChartSettings.IsDaySleepForLastPeriodVisible)
                   || (_withDaySleepLabels != ChartSettings.IsDaySleepLabelsVisible)

                   || (_isWakeVisible != ChartSettings.IsWakeVisible)
                   || (_isWakeForLastPeriodVisible != ChartSettings.IsWakeForLastPeriodVisible)
                   || (_withWakeLabels != ChartSettings.IsWakeLabelsVisible);
        }
    }
}
