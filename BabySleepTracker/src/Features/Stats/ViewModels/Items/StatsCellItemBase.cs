/*
 * Base for statistics list items: holds title, stat type key, event category and favourite flag,
 * and decides whether the current user may see the item.
 */
using BabySleepTracker.Features.Stats.Infrastructure;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Features.Stats.ViewModels.Items
{
    public abstract class StatsCellItemBase : CellItemBase
    {
        private bool _isInFavorites;

        protected StatsCellItemBase(string title)
        {
            Title = title;
        }

        public string Title { get; }

        public string StatType { get; set; }
        public string EventCategoryId { get; set; }

        /// <summary>
        /// Reads the preference on every access, so every item reflects the current mode.
        /// </summary>
        public bool IsBarMode => ShortReviewPreferences.StatsList_BarMode;

        public bool IsInFavorites
        {
            get => _isInFavorites;
            set => SetProperty(ref _isInFavorites, value);
        }

        public bool IsEvents { get; set; }

        /// <summary>
        /// Paid users see every item; free users see only allowed non-event types.
        /// </summary>
        public virtual bool IsAllowedForUser => AppFeatures.IsPaidVersion || FreeStatsHelper.IsStatsAllowed(StatType, IsEvents);

        protected override int Top => DeviceHelper.OnIdiom(8, 12);

        protected override int LeftRight => DeviceHelper.OnIdiom(8, 12);

        protected override int Bottom => 0;
    }
}
