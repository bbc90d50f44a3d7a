/*
 * Period labels for an event: Day, Night, DayWake, NightWake or None.
 */
namespace BabySleepTracker.Areas.Events.List.Models;

public enum EventParentTypeEnum
{
    Day,

    Night,

    DayWake,

    NightWake,

    None
}
