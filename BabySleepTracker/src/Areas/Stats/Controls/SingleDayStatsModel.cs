/*
 * Carries a read-only collection of sleep and wake entries; the empty constructor sets nothing, so
 * SleepAndWakes starts null.
 */
using System.Collections.Generic;
using BabySleepTracker.Models.Dto.Sleeps;

namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class SingleDayStatsModel
    {
        public SingleDayStatsModel()
        {
        }

        public IReadOnlyCollection<ISleepOrWakeDto> SleepAndWakes { get; set; }
    }
}
