/*
 * Backs the statistics settings page. Two block-visibility flags are read and written straight
 * through StatsListPreferences, and a reset command replaces the short review settings with
 * defaults. SleepStatsPage is flagged with NeedRefreshDataKey every time this page disappears,
 * whether or not anything changed.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.ViewModels.Stats
{
    public sealed class StatsSettingsViewModel : ViewModelBase
    {
        private readonly IShortReviewSettingsRepository _shortReviewSettingsRepository;

        public override void OnDisappearing()
        {
            NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);

            base.OnDisappearing();
        }

        public StatsSettingsViewModel()
        {
            // The repository is resolved once from DependencyContainer and kept for the reset
            // flow.
            _shortReviewSettingsRepository = DependencyContainer.Current.Resolve<IShortReviewSettingsRepository>();
        }

        public ICommand ResetCommand => CommandHelper.Create(OnReset);

        /// <summary>
        /// Returns at once when InputTransparent is set. Otherwise ShowAnimation runs before the
        /// confirmation and HideAnimation after it, whether the user confirms or declines.
        /// </summary>
        private async Task OnReset()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            var isConfirmed = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning,
                LocalizedResources.Settings_ResetToDefault);
            if (isConfirmed)
            {
                // Delete is called before the defaults are added, and the stats page is flagged
                // for refresh right away as well as on leaving.
                _shortReviewSettingsRepository.Delete();
                var defaultSettings = DefaultDataHelper.CreateDefaultShortReviewSettings();

                _shortReviewSettingsRepository.AddOrUpdate(defaultSettings);

                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            }

            HideAnimation();
        }

        /// <summary>
        /// Each setter writes the preference immediately, and no earlier value is kept to undo the
        /// change.
        /// </summary>
        public bool IsCompareBlockVisible
        {
            get => StatsListPreferences.StatsList_CompareBlockVisible;
            set
            {
                StatsListPreferences.StatsList_CompareBlockVisible = value;
                OnPropertyChanged(nameof(IsCompareBlockVisible));
            }
        }

        public bool IsMinMaxBlockVisible
        {
            get => StatsListPreferences.StatsList_MinMaxBlockVisible;
            set
            {
                StatsListPreferences.StatsList_MinMaxBlockVisible = value;
                OnPropertyChanged(nameof(IsMinMaxBlockVisible));
            }
        }
    }
}
