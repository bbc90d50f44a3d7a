/*
 * Chooses the Xamarin.Forms cell template for each stats list item. OnSelectTemplate first gives a
 * locked cell to any item the user may not see. It then picks a text, bar or dates template from
 * how many days the item holds, and gives empty items the empty cell. Each count-specific helper
 * maps 8 to 14 days to a matching cell type and sends every other count to the 7-day one.
 */
using BabySleepTracker.Areas.Stats.Cells;
using BabySleepTracker.Areas.Stats.Cells.StatsBar;
using BabySleepTracker.Areas.Stats.Cells.StatsDates;
using BabySleepTracker.Areas.Stats.Cells.StatsText;
using BabySleepTracker.Areas.Stats.ViewModels.Items;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.Infrastructure
{
    public sealed class ShortReviewTextTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Every template is built once per selector, and the same instance is returned each time,
        /// so items of one kind share a template.
        /// </summary>
        private readonly DataTemplate _templateForbidden = new DataTemplate(typeof(StatsForbiddenCell));
        

        /// <summary>
        /// Text-mode cells, one per day count from 7 to 14; GetTextTemplate picks among them.
        /// </summary>
        private readonly DataTemplate _textTemplate7 = new DataTemplate(typeof(StatsText7Cell));
        private readonly DataTemplate _textTemplate8 = new DataTemplate(typeof(StatsText8Cell));
        private readonly DataTemplate _textTemplate9 = new DataTemplate(typeof(StatsText9Cell));
        private readonly DataTemplate _textTemplate10 = new DataTemplate(typeof(StatsText10Cell));
        private readonly DataTemplate _textTemplate11 = new DataTemplate(typeof(StatsText11Cell));
        private readonly DataTemplate _textTemplate12 = new DataTemplate(typeof(StatsText12Cell));
        private readonly DataTemplate _textTemplate13 = new DataTemplate(typeof(StatsText13Cell));
        private readonly DataTemplate _textTemplate14 = new DataTemplate(typeof(StatsText14Cell));

        
        /// <summary>
        /// Bar-mode counterparts of the text cells, chosen by GetBarTemplate when the item's
        /// IsBarMode is true.
        /// </summary>
        private readonly DataTemplate _barTemplate7 = new DataTemplate(typeof(StatsBar7Cell));
        private readonly DataTemplate _barTemplate8 = new DataTemplate(typeof(StatsBar8Cell));
        private readonly DataTemplate _barTemplate9 = new DataTemplate(typeof(StatsBar9Cell));
        private readonly DataTemplate _barTemplate10 = new DataTemplate(typeof(StatsBar10Cell));
        private readonly DataTemplate _barTemplate11 = new DataTemplate(typeof(StatsBar11Cell));
        private readonly DataTemplate _barTemplate12 = new DataTemplate(typeof(StatsBar12Cell));
        private readonly DataTemplate _barTemplate13 = new DataTemplate(typeof(StatsBar13Cell));
        private readonly DataTemplate _barTemplate14 = new DataTemplate(typeof(StatsBar14Cell));
        
        
        /// <summary>
        /// Date header cells with the same 7 to 14 range, chosen from the length of
        /// StatsDatesCellItem.Dates.
        /// </summary>
        private readonly DataTemplate _dates7Template = new DataTemplate(typeof(StatsDates7Cell));
        private readonly DataTemplate _dates8Template = new DataTemplate(typeof(StatsDates8Cell));
        private readonly DataTemplate _dates9Template = new DataTemplate(typeof(StatsDates9Cell));
        private readonly DataTemplate _dates10Template = new DataTemplate(typeof(StatsDates10Cell));
        private readonly DataTemplate _dates11Template = new DataTemplate(typeof(StatsDates11Cell));
        private readonly DataTemplate _dates12Template = new DataTemplate(typeof(StatsDates12Cell));
        private readonly DataTemplate _dates13Template = new DataTemplate(typeof(StatsDates13Cell));
        private readonly DataTemplate _dates14Template = new DataTemplate(typeof(StatsDates14Cell));
        
        
        private readonly DataTemplate _emptyTemplate = new DataTemplate(typeof(StatsEmptyCell));
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Not allowed
            
            if (item is ShortReviewCellItemBase cell && !cell.IsAllowedForUser)
            {
                // The lock test runs before the type tests, so a text or dates item the user may
                // not see gets the forbidden cell whatever its mode or length.
                return _templateForbidden;
            }
            
            // Loaded

            if (item is StatsTextCellItem text)
            {
                // IsBarMode reads the shared preference on each call, so after the mode is toggled
                // the next selection switches between text and bar cells.
                if (!text.IsBarMode)
                {
                    // Data.Count is taken as the day count; for example, 10 values give
                    // StatsText10Cell.
                    return GetTextTemplate(text.Data.Count);
                }
                
                return GetBarTemplate(text.Data.Count);
            }
            
            // Dates

            if (item is StatsDatesCellItem dates)
            {
                // Dates holds one entry per day, so a 14-day range gives StatsDates14Cell.
                return GetDatesTemplate(dates.Dates.Count);
            }
            
            // Empty
            
            if (item is StatsEmptyCellItem empty)
            {
                return _emptyTemplate;
            }

            // Items of any other type, including a StatsForbiddenCellItemBase the user is allowed
            // to see, get no template here.
            return null;
        }

        private DataTemplate GetTextTemplate(int daysCount)
        {
            // Counts 8 to 14 map to matching cells; any other count, such as 0, 5 or 20, takes the
            // 7-day template.
            return daysCount switch
            {
                14 => _textTemplate14,
                13 => _textTemplate13,
                12 => _textTemplate12,
                11 => _textTemplate11,
                10 => _textTemplate10,
                9 => _textTemplate9,
                8 => _textTemplate8,
                _ => _textTemplate7
            };
        }

        private DataTemplate GetBarTemplate(int daysCount)
        {
            return daysCount switch
            {
                14 => _barTemplate14,
                13 => _barTemplate13,
                12 => _barTemplate12,
                11 => _barTemplate11,
                10 => _barTemplate10,
                9 => _barTemplate9,
                8 => _barTemplate8,
                _ => _barTemplate7
            };
        }

        private DataTemplate GetDatesTemplate(int daysCount)
        {
            return daysCount switch
            {
                14 => _dates14Template,
                13 => _dates13Template,
                12 => _dates12Template,
                11 => _dates11Template,
                10 => _dates10Template,
                9 => _dates9Template,
                8 => _dates8Template,
                _ => _dates7Template
            };
        }
    }
}
