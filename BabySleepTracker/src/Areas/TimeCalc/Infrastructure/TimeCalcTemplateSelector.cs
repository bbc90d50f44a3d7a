/*
 * Chooses a Xamarin.Forms cell template for each list item: TimeCalcItem instances get
 * TimeCalcCell, and anything else, null included, gets TimeCalcButtonCell.
 */
using BabySleepTracker.Areas.TimeCalc.Cells;
using Xamarin.Forms;
using BabySleepTracker.Areas.TimeCalc.ViewModels.Items;

namespace BabySleepTracker.Areas.TimeCalc.Infrastructure
{
    public sealed class TimeCalcTemplateSelector : DataTemplateSelector
    {
        public TimeCalcTemplateSelector() { }

        /// <summary>
        /// Each template is built once per selector instance and handed back for every matching
        /// item, so no template is created per row.
        /// </summary>
        readonly DataTemplate _default = new DataTemplate(typeof(TimeCalcCell));
        readonly DataTemplate _button = new DataTemplate(typeof(TimeCalcButtonCell));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is TimeCalcItem timeCalcItem)
                return _default;

            return _button;
        }
    }
}
