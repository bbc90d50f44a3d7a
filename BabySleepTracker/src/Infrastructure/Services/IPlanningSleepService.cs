/*
 * Runs the planning-sleep check for one child id.
 */
namespace BabySleepTracker.Infrastructure.Services;

public interface IPlanningSleepService
{
    void CheckPlanningSleeps(int childId);
}
