/*
 * Computes the median of sleep durations in whole minutes: the TimeSpan overload truncates each
 * duration to its whole minutes and passes them to the int overload, which sorts them and takes
 * the middle value or the mean of the two middle values.
 */
using System.Collections.Generic;
using System.Linq;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class MedianHelper
    {
        public static System.TimeSpan CalculateMedian(IReadOnlyCollection<System.TimeSpan> durations)
        {
            var medianMinutes = 0;
            // An empty collection skips the int overload and returns TimeSpan.Zero.
            if (durations.Any()) medianMinutes = CalculateMedian(durations.Select(x => (int) x.TotalMinutes).ToArray());
            return System.TimeSpan.FromMinutes(medianMinutes);
        }

        public static int CalculateMedian(int[] input)
        {
            var medianMinutes = 0;

            if (input.Any())
            {
                double rez = 0;
                var length = input.Length;
                // Sorts the caller's array in place, so the caller sees it reordered.
                System.Array.Sort(input);

                // the count of input is even
                if (length % 2 == 0)
                {
                    var right = input[input.Length / 2 - 1];
                    var left = input[input.Length / 2];
                    // For an even count the cast below truncates the mean, e.g. {10,3,7,4} sorts
                    // to {3,4,7,10} and gives (4+7)/2.0 = 5.5, then 5.
                    rez = (right + left) / 2.0;
                }
                else if (length % 2 == 1) // the count of input is odd
                {
                    rez = input[input.Length / 2];
                }

                medianMinutes = (int) rez;
            }

            return medianMinutes;
        }
    }
}
