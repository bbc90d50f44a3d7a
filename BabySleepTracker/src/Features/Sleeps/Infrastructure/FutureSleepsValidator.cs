/*
 * Runs three rules on a future sleep date in a fixed order and returns the first non-empty
 * message; each later rule runs only while earlier ones returned null or empty.
 */
using System;
using BabySleepTracker.Infrastructure.Validation.Sleeps;

namespace BabySleepTracker.Features.Sleeps.Infrastructure
{
    public static class FutureSleepsValidator
    {
        public static string Validate(DateTimeOffset date)
        {
            var error = new FutureSleepDateIsLessNowRule().Validate(new object[] {date});
            
            if (string.IsNullOrEmpty(error))
            {
                error = new FutureSleepDateIsGreatRule().Validate(new object[] {date});
            }
            
            if (string.IsNullOrEmpty(error))
            {
                error = new FutureSleepIntersectionRule().Validate(new object[] {date});
            }
            
            return error;
        }
    }
}
