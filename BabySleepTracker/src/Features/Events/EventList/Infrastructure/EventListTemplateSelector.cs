/*
 * Chooses the cell template for each row of the event list by the runtime type of the row's item.
 * Each of the eight templates is created once per selector instance and returned for every
 * matching item, so cells of one kind share a template. Items of any other type get no template
 * (null).
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Features.Events.EventList.Cells;
using BabySleepTracker.Features.Events.EventList.Controls;
using BabySleepTracker.Features.Events.EventList.ViewModels.Items;
using BabySleepTracker.Features.Sleeps.SleepList.Cells;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;

namespace BabySleepTracker.Features.Events.EventList.Infrastructure
{
    public sealed class EventListTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _eventTemplate = new DataTemplate(typeof(EventCell));

        private readonly DataTemplate _eventSpaceTemplate = new DataTemplate(typeof(EventGapCell));

        private readonly DataTemplate _headerTemplateWithButtons = new DataTemplate(typeof(EventListStatsHeaderCell));

        private readonly DataTemplate _headerTemplate = new DataTemplate(typeof(ListHeaderCell));

        private readonly DataTemplate _statsTemplate = new DataTemplate(typeof(SingleStatsCell));

        private readonly DataTemplate _statsMultiTemplate = new DataTemplate(typeof(MultiStatsCell));

        private readonly DataTemplate _timeTemplate = new DataTemplate(typeof(EventTimeCell));

        private readonly DataTemplate _dayBorderTemplate = new DataTemplate(typeof(DayBorderCell));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Arms are tested from top to bottom, so if one listed item type derives from another,
            // the earlier arm wins, and reordering arms can change which cell is used. A null item
            // matches no type pattern and falls through to the null result.
            return item switch
            {
                EventCellItem _ => _eventTemplate,
                EventGapCellItem _ => _eventSpaceTemplate,
                EventListPhoneStatsHeaderItem _ => _headerTemplateWithButtons,
                TabletStatsHeaderItem _ => _headerTemplate,
                SingleStatsCellItem _ => _statsTemplate,
                MultiStatsCellItem _ => _statsMultiTemplate,
                EventTimeCellItem _ => _timeTemplate,
                DayBorderCellItem _ => _dayBorderTemplate,

                _ => (DataTemplate?) null
            };
        }
    }
}
