namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// Turns a child's planned sleeps whose time has come into sleeps.
/// </summary>
public interface IFutureSleepFacade
{
    /// <summary>
    /// True when at least one planned sleep was overdue.
    /// </summary>
    bool CheckFutureSleeps(string childId);
}
