/*
 * Two reference points for a duration: FromStart or ToEnd.
 */
namespace BabySleepTracker.Areas.Events.List.Models;

public enum EventTimeParentDurationTypeEnum
{
    FromStart,

    ToEnd
}
