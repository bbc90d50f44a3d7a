/*
 * Turns value into a fraction of maxValue clamped to 0..1. A zero max gives 0; for example, 30 of
 * 120 gives 0.25 and 150 of 120 gives 1.
 */
namespace BabySleepTracker.Infrastructure.Helpers;

public static class DoubleHelper
{
    public static double CalculatePercent(double value, double maxValue)
    {
        if (maxValue == 0)
            return 0f;

        var positiveValue = value;

        if (positiveValue < 0)
        {
            positiveValue = 0;
        }

        var percent = positiveValue / maxValue;

        if (percent < 0)
        {
            percent = 0;
        }

        if (percent > 1)
        {
            percent = 1;
        }

        return percent;
    }
}
