/*
 * Classifies a moment into a sleep or wake bucket. With no parent record, DayTimeHelper's night
 * check on the time of day picks Night or Day, never a wake type. With a parent, the parent's kind
 * and its IsNight flag decide, and timeOfDay is ignored.
 */
using BabySleepTracker.Areas.Events.List.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;

namespace BabySleepTracker.Models.Common.Stats.Helpers;

public static class SimpleSleepOrWakeHelper
{
    public static EventParentTypeEnum GetSleepOrWakeType(ISleepOrWakeDto? parentSleepOrWake, TimeSpan timeOfDay)
    {
        // IWakeDto is tested first, so a parent implementing both interfaces counts as a wake; one
        // implementing neither makes the switch throw SwitchExpressionException.
        return parentSleepOrWake == null
            ? DayTimeHelper.IsNightTime(timeOfDay)
                ? EventParentTypeEnum.Night
                : EventParentTypeEnum.Day
            : parentSleepOrWake switch
            {
                IWakeDto =>
                    parentSleepOrWake.IsNight
                        ? EventParentTypeEnum.NightWake
                        : EventParentTypeEnum.DayWake,
                ISleepDto =>
                    parentSleepOrWake.IsNight
                        ? EventParentTypeEnum.Night
                        : EventParentTypeEnum.Day
            };
    }
}
