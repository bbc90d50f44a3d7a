/*
 * Holds one day's sleep and wake records for the relation diagram, split into night sleeps, day
 * sleeps and wakes, plus spacing overrides for the cell.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Sleep;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.ViewModels.RelationDiagram
{
    public sealed class RelationDiagramCellItem : CellItemBase
    {
        /// <summary>
        /// The collections are stored as passed, not copied, so later changes by the caller show
        /// through.
        /// </summary>
        public RelationDiagramCellItem(DateTime date, IReadOnlyCollection<ISleepOrWake> nightSleeps, ISleepOrWake[] daySleeps, ISleepOrWake[] wakes)
        {
            Date = date;

            NightSleeps = nightSleeps;
            DaySleeps = daySleeps;
            Wakes = wakes;
        }

        public DateTime Date { get; }

        public IReadOnlyCollection<ISleepOrWake> NightSleeps { get; }
        public ISleepOrWake[] DaySleeps { get; }
        public ISleepOrWake[] Wakes { get; }

        /// <summary>
        /// Phones use 8 left and right; other devices keep the base value.
        /// </summary>
        protected override int LeftRight => DeviceHelper.IsPhone ? 8 : base.LeftRight;

        /// <summary>
        /// Top and bottom use the same values as the empty cell, so both row kinds line up.
        /// </summary>
        protected override int Top => DeviceHelper.OnIdiom(4, 6);

        protected override int Bottom => DeviceHelper.OnIdiom(4, 6);
    }
}
