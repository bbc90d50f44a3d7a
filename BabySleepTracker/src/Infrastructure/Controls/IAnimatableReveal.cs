/*
 * Exposes a read-only flag that says whether a reveal should be animated.
 */
namespace BabySleepTracker.Infrastructure.Controls
{
    public interface IAnimatableReveal
    {
        bool Animate { get; }
    }
}
