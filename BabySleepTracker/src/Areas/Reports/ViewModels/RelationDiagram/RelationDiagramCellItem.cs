/*
 * Carries one date's night sleeps, day sleeps and wakes as a cell of the relation diagram, with
 * device-dependent padding.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Sleeps;

namespace BabySleepTracker.Areas.Reports.ViewModels.RelationDiagram
{
    public sealed class RelationDiagramCellItem : CellItemBase
    {
        public RelationDiagramCellItem(
            DateTime date,
            IReadOnlyCollection<ISleepOrWakeDto> nightSleeps,
            ISleepOrWakeDto[] daySleeps,
            ISleepOrWakeDto[] wakes)
        {
            Date = date;
            NightSleeps = nightSleeps;
            DaySleeps = daySleeps;
            Wakes = wakes;
        }

        public DateTime Date { get; }

        public IReadOnlyCollection<ISleepOrWakeDto> NightSleeps { get; }

        public ISleepOrWakeDto[] DaySleeps { get; }

        public ISleepOrWakeDto[] Wakes { get; }

        /// <summary>
        /// Phones get a fixed horizontal inset of 8, and other devices keep the base value.
        /// </summary>
        protected override int LeftRight => DeviceHelper.IsPhone ? 8 : base.LeftRight;

        /// <summary>
        /// DeviceHelper.OnIdiom chooses between 4 and 6 by device idiom, and Bottom uses the same
        /// pair, so vertical padding stays symmetric.
        /// </summary>
        protected override int Top => DeviceHelper.OnIdiom(4, 6);

        protected override int Bottom => DeviceHelper.OnIdiom(4, 6);
    }
}
