/*
 * A gap between two events in the event list.
 */
namespace BabySleepTracker.Models.Dto.Events;

public interface IEventGap : IEventOrGap
{
}
