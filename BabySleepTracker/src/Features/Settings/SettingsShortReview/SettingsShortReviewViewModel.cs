/*
 * Backs the short-review settings screen. The reset command asks for confirmation. On a worker
 * task it then replaces the stored short-review settings with defaults, clears the favorite flag
 * on every favorite event stat, and turns both visibility blocks back on. The two visibility
 * properties read and write ShortReviewPreferences directly and raise change notifications. When
 * the screen is left, and after a confirmed reset, it registers NeedRefreshDataKey for
 * "SleepStatsPage" with NavigationHelper.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Settings.SettingsShortReview
{
    public sealed class SettingsShortReviewViewModel : ViewModelBase
    {
        /// <summary>
        /// Both repositories are resolved from the container when the instance is constructed, so
        /// they must already be registered by then.
        /// </summary>
        private readonly IShortReviewStatsRepository _shortReviewStatsRepository =
            DependencyContainer.Current.Resolve<IShortReviewStatsRepository>();
        private readonly IEventStatsRepository _eventStatsRepository =
            DependencyContainer.Current.Resolve<IEventStatsRepository>();

        public override void OnDisappearing()
        {
            // Requests a stats-page refresh on every exit, whether or not anything was changed
            // here.
            NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            base.OnDisappearing();
        }
        
        /// <summary>
        /// Сброс настроек ShortReview к исходым
        /// </summary>
        public ICommand ResetCommand => CommandHelper.Create(OnReset);

        private async Task OnReset()
        {
            // Does nothing while InputTransparent is true.
            if (InputTransparent)
                return;

            this.ShowAnimation();
            
            var result = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning,
                LocalizedResources.Settings_ResetToDefault);

            if (result)
            {
                await Task.Run(() =>
                {
                    // сбрасываем видимость параметров примерного отчета
                    _shortReviewStatsRepository.Delete();
                    // The defaults are created and written only after the Delete call has run.
                    var stats = InitialDataHelper.CreateDefaultShortReviewSettings();
                    _shortReviewStatsRepository.AddOrUpdate(stats);
                    
                    // убираем фильтры избранных параметров
                    var favorites = _eventStatsRepository.GetFavorites();
                    foreach (var s in favorites)
                    {
                        // The flags are cleared in memory first, and the whole list is then saved
                        // in one AddOrUpdate call.
                        s.InFavorites = false;
                    }
                    _eventStatsRepository.AddOrUpdate(favorites);

                    // Going through the properties updates ShortReviewPreferences and raises
                    // change notifications.
                    IsCompareBlockVisible = true;
                    IsMinMaxBlockVisible = true;
                });
                
                // Reached only when the user confirmed the reset.
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            }

            // Runs on both the confirm and cancel paths, pairing with the ShowAnimation call
            // above.
            HideAnimation();

        }

        /// <summary>
        /// Отображение блока "Сравнение"
        /// </summary>
        public bool IsCompareBlockVisible
        {
            // There is no backing field, so every read goes straight to the stored preference.
            get => ShortReviewPreferences.StatsList_CompareBlockVisible;
            set
            {
                ShortReviewPreferences.StatsList_CompareBlockVisible = value;
                OnPropertyChanged(nameof(IsCompareBlockVisible));
            }
        }
        
        /// <summary>
        /// Отображение блока "Максимальный/минимальный день"
        /// </summary>
        public bool IsMinMaxBlockVisible
        {
            get => ShortReviewPreferences.StatsList_MinMaxBlockVisible;
            set
            {
                ShortReviewPreferences.StatsList_MinMaxBlockVisible = value;
                OnPropertyChanged(nameof(IsMinMaxBlockVisible));
            }
        }
    }
}
