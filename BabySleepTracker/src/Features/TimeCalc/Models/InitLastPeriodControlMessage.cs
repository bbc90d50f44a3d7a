/*
 * An empty marker type that receivers can tell apart only by its type.
 */
namespace BabySleepTracker.Features.TimeCalc.Models;

public class InitLastPeriodControlMessage
{
}
