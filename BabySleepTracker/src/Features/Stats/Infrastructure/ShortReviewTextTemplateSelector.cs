/*
 * Picks the cell template for each statistics list item. Any item that reports it is not allowed
 * for the user gets the forbidden cell first, whatever its type. Text items then get a bar or text
 * layout, following the shared bar-mode preference, with a short variant once they carry more than
 * nine values. Date items get the dates cell, and anything else, including a null item, gets the
 * empty cell.
 */
using BabySleepTracker.Features.Stats.Cells;
using BabySleepTracker.Features.Stats.Cells.StatsBar;
using BabySleepTracker.Features.Stats.Cells.StatsDates;
using BabySleepTracker.Features.Stats.Cells.StatsText;
using BabySleepTracker.Features.Stats.ViewModels.Items;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Stats.Infrastructure
{
    public sealed class ShortReviewTextTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Each template is created once per selector and reused, so every item of a kind maps to
        /// the same template instance.
        /// </summary>
        private readonly DataTemplate _templateForbidden = new DataTemplate(typeof(StatsForbiddenCell));

        private readonly DataTemplate _textFullTemplate = new DataTemplate(typeof(StatsFullTextCell));
        private readonly DataTemplate _textShortTemplate = new DataTemplate(typeof(StatsShortTextCell));

        private readonly DataTemplate _barFullTemplate = new DataTemplate(typeof(StatsFullBarCell));
        private readonly DataTemplate _barShortTemplate = new DataTemplate(typeof(StatsShortBarCell));

        private readonly DataTemplate _datesTemplate = new DataTemplate(typeof(StatsDatesCell));

        private readonly DataTemplate _emptyTemplate = new DataTemplate(typeof(StatsEmptyCell));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is StatsCellItemBase forbidden && !forbidden.IsAllowedForUser)
                return _templateForbidden;

            if (item is StatsTextCellItem textCell)
            {
                if (textCell.IsBarMode)
                    return GetBarTemplate(textCell.Data.Count);

                return GetTextTemplate(textCell.Data.Count);
            }

            if (item is StatsDatesCellItem)
                return _datesTemplate;

            return _emptyTemplate;
        }

        private DataTemplate GetTextTemplate(int daysCount)
        {
            // Example: 10 values give the short cell, 9 give the full cell.
            if (daysCount > 9)
                return _textShortTemplate;

            return _textFullTemplate;
        }

        private DataTemplate GetBarTemplate(int daysCount)
        {
            if (daysCount > 9)
                return _barShortTemplate;

            return _barFullTemplate;
        }
    }
}
