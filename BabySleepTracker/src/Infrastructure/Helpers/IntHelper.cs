/*
 * Range check for whole numbers, inclusive at both ends as in DateHelper.IsIntersected: 3 lies in
 * 0..3 and in 3..6.
 */
namespace BabySleepTracker.Infrastructure.Helpers;

public static class IntHelper
{
    public static bool IsIntersected(int start, int end, int value)
    {
        return start <= value && value <= end;
    }
}
