/*
 * Implemented by types that can be told to raise an orientation change.
 */
namespace BabySleepTracker.Infrastructure.Interfaces;

public interface ISupportOrientation
{
    void RaiseOrientationChange();
}
