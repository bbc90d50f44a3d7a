/*
 * Marks a wake entry among the sleep and wake entries.
 */
namespace BabySleepTracker.Models.Dto.Sleeps
{
    public interface IWakeDto : ISleepOrWakeDto
    {
    }
}
