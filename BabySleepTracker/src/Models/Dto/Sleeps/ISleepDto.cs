/*
 * Marks a sleep entry among the sleep and wake entries.
 */
namespace BabySleepTracker.Models.Dto.Sleeps
{
    public interface ISleepDto : ISleepOrWakeDto
    {
    }
}
