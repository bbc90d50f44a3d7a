/*
 * A wake window between sleeps in the sleep list.
 */
namespace BabySleepTracker.Models.Dto.Sleep;

public interface IWake : ISleepOrWake
{
}
