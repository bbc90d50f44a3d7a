/*
 * Cell shown for a date with no data in the relation diagram. It matches the filled cell's
 * vertical padding but keeps the base horizontal inset on phones.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Reports.ViewModels.RelationDiagram
{
    public sealed class RelationDiagramEmptyCellItem: CellItemBase
    {
        public RelationDiagramEmptyCellItem(
            DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; }

        protected override int Top => DeviceHelper.OnIdiom(4, 6);

        protected override int Bottom => DeviceHelper.OnIdiom(4, 6);
    }
}
