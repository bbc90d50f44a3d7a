/*
 * Forwards an orientation change to each given item in order by calling its
 * RaiseOrientationChange.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Interfaces;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class SupportOrientationHelper
    {
        public static void RaiseOrientationChange(IEnumerable<ISupportOrientation> items)
        {
            foreach (var item in items)
            {
                item.RaiseOrientationChange();
            }
        }
    }
}
