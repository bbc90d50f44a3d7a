/*
 * Wraps a stats DTO as one settings list row. The constructor picks localized text by the DTO's
 * runtime type and copies its favorite flag into an observable property. IsEnabled is read live
 * from the wrapped DTO.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.StatsSettings;

namespace BabySleepTracker.Features.Settings.ViewModels.Items
{
    public sealed class StatsSettingsItemViewModel : CellItemBase
    {
        private bool _inFavorites;
        
        public StatsSettingsItemViewModel(StatsDtoBase item, object state = null)
        {
            InnerItem = item;
            // state is used only for event stats. If it is not an EventCategoryDto, the category
            // text passed is null. Unmatched DTO types get empty text.
            Text = item switch
            {
                ShortReviewStatsDto shortReview => L10nHelper.SleepStats(shortReview.Type),
                SleepStatsDto sleep => L10nHelper.SleepStats(sleep.Type),
                EventStatsDto events => L10nHelper.GetEventStatsLocalization(events.Type, (state as Models.Dto.Events.EventCategoryDto)?.Text),
                _ => string.Empty
            };

            // The flag is copied once here. The setter below changes only _inFavorites and never
            // writes back to InnerItem.
            InFavorites = item.InFavorites;
        }

        public StatsDtoBase InnerItem { get; }
        
        public string Text { get; }

        /// <summary>
        /// Reads the wrapped DTO on each access, so it follows any later change to
        /// InnerItem.IsEnabled.
        /// </summary>
        public bool IsEnabled => InnerItem.IsEnabled;

        public bool InFavorites
        {
            get => _inFavorites;
            set => SetProperty(ref _inFavorites, value);
        }
    }
}
