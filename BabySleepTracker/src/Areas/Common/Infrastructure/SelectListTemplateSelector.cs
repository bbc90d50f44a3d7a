/*
 * Picks the cell template for selection-list items; both templates are built once per selector and
 * reused for every item.
 */
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Areas.Sleeps.SleepList.Cells;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using Xamarin.Core.Interfaces;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Common.Infrastructure
{
    public sealed class SelectListTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _sleepTagTemplate = new DataTemplate(typeof(SelectableTagControl));
        private readonly DataTemplate _cellTemplate = new DataTemplate(typeof(SelectableGroupChildCell));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Tag view models are matched first, so they get the tag template even if also
            // ISelectable; other items get null.
            return item switch
            {
                SelectableTagItemViewModel _ => _sleepTagTemplate,
                ISelectable _ => _cellTemplate,
                _ => default
            };
        }
    }
}
