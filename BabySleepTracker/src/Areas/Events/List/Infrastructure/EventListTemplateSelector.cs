/*
 * Maps each row object of the event list to the DataTemplate of the cell that renders it. The
 * eight templates are built once per selector instance and reused, so every item of a given type
 * gets the same template object, chosen purely by the item's runtime type in OnSelectTemplate.
 */
using BabySleepTracker.Areas.Events.List.Cells;
using BabySleepTracker.Areas.Events.List.Controls;
using BabySleepTracker.Areas.Events.List.ViewModels.Items;
using Xamarin.Forms;
using BabySleepTracker.Areas.Sleeps.SleepList.Cells;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;

namespace BabySleepTracker.Areas.Events.List.Infrastructure
{
    public sealed class EventListTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Created as fields rather than inside OnSelectTemplate, so repeated selections for the
        /// same item type return one template instance instead of a new one each time.
        /// </summary>
        private readonly DataTemplate _eventTemplate = new DataTemplate(typeof(EventCell));
        private readonly DataTemplate _eventSpaceTemplate = new DataTemplate(typeof(EventWakeCell));
        private readonly DataTemplate _headerTemplateWithButtons = new DataTemplate(typeof(EventListStatsHeaderCell));
        private readonly DataTemplate _headerTemplate = new DataTemplate(typeof(ListHeaderCell));
        private readonly DataTemplate _statsTemplate = new DataTemplate(typeof(SingleStatsCell));
        private readonly DataTemplate _statsMultiTemplate = new DataTemplate(typeof(MultiStatsCell));
        private readonly DataTemplate _timeTemplate = new DataTemplate(typeof(EventTimeCell));
        private readonly DataTemplate _dayBorderTemplate = new DataTemplate(typeof(DayBorderCell));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Each arm tests the runtime type, and the first arm that matches wins, which matters
            // only if one item type derives from another. Any other item, including null, falls to
            // the discard arm and yields null, so no template is chosen for it.
            var result = item switch
            {
                EventCellItem _ => _eventTemplate,
                EventGapCellItem _ => _eventSpaceTemplate,
                PhoneStatsHeader _ => _headerTemplateWithButtons,
                TabletHeaderItem _ => _headerTemplate,
                SingleStatsCellItem _ => _statsTemplate,
                MultiStatsCellItem _ => _statsMultiTemplate,
                EventTimeCellItem _ => _timeTemplate,
                DayBorderCellItem _ => _dayBorderTemplate,
                _ => null
            };

            return result;
        }
    }
}
