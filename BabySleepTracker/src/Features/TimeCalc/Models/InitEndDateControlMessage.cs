/*
 * Holds no data, so only the message's type itself carries meaning.
 */
namespace BabySleepTracker.Features.TimeCalc.Models;

public class InitEndDateControlMessage
{
}
