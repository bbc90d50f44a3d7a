/*
 * Strategy that builds the sleep-and-wake list for a date from sleepsDate, sleepsLastDate and
 * firstSleepNextDate, and sets time labels and order from an untyped state.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Models.Dto.Sleeps;

namespace BabySleepTracker.Infrastructure.Strategies
{
    public interface ISleepListStrategy
    {
        IReadOnlyList<ISleepOrWakeDto> GenerateSleepList(DateTime date,
            IReadOnlyList<SleepDto> sleepsDate,
            IReadOnlyList<SleepDto> sleepsLastDate,
            SleepDto firstSleepNextDate);

        IReadOnlyCollection<object> SetTimeLabelsAndOrder(object state);
    }
}
