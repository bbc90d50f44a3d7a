/*
 * Implementers can be told to refresh through ForceRefresh.
 */
namespace BabySleepTracker.Infrastructure.Interfaces
{
    public interface IUpdatable
    {
        void ForceRefresh();
    }
}
