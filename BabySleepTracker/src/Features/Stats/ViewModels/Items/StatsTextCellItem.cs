/*
 * Statistics item holding a series of values plus comparison and median series, all passed in and
 * exposed unchanged.
 */
using BabySleepTracker.Models.Common.Stats.StatsValues;
using System.Collections.Generic;

namespace BabySleepTracker.Features.Stats.ViewModels.Items
{
    public sealed class StatsTextCellItem : StatsCellItemBase
    {
        public StatsTextCellItem(
            string title, 
            IReadOnlyList<IStatsValue> data,
            IReadOnlyList<IStatsValue> compareData,
            IReadOnlyList<IStatsValue> medianData
            ) : base(title)
        {
            Data = data;
            CompareData = compareData;
            MedianData = medianData;
        }

        /// <summary>
        /// Its count picks the full or short cell: more than nine values switch to the short
        /// layout.
        /// </summary>
        public IReadOnlyList<IStatsValue> Data { get; }

        public IReadOnlyList<IStatsValue> CompareData { get; }

        public IReadOnlyList<IStatsValue> MedianData { get; }
    }
}
