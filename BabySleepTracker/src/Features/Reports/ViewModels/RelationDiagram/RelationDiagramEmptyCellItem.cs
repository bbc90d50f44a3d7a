/*
 * Stands for a day with no records in the relation diagram, keeping only its date and the filled
 * cell's top and bottom spacing.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Features.Reports.ViewModels.RelationDiagram
{
    public sealed class RelationDiagramEmptyCellItem : CellItemBase
    {
        public RelationDiagramEmptyCellItem(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; }

        /// <summary>
        /// Left and right are not overridden here, so they keep the base value on every device.
        /// </summary>
        protected override int Top => DeviceHelper.OnIdiom(4, 6);

        protected override int Bottom => DeviceHelper.OnIdiom(4, 6);
    }
}
