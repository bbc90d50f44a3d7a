/*
 * Checks a sleep's start and end against a chain of rules and returns the first non-empty error
 * message. Later rules are skipped once one fails. A finished sleep is checked for ordering, time
 * relative to now, date span and duration. An open-ended sleep is instead checked by rules keyed
 * on its database id. Both paths finish with the intersection check.
 */
using System;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Validation.Sleeps;

namespace BabySleepTracker.Features.Sleeps.Infrastructure
{
    public static class SleepsValidator
    {
        public static string Validate(DateTimeOffset start, DateTimeOffset? end, bool isNight, int dbId)
        {
            // Seconds are trimmed from the current time, so the comparisons with now work at
            // minute precision.
            var now = TimeZoneHelper.Now().TrimSeconds();

            var error = new SleepStartIsGreatNowRule().Validate(start, now);

            if (end.HasValue)
            {
                if (string.IsNullOrEmpty(error)) error = new SleepStartIsGreatEndRule().Validate(start, end.Value);

                if (string.IsNullOrEmpty(error)) error = new SleepEndIsGreatNowRule().Validate(end.Value, now);

                if (string.IsNullOrEmpty(error))
                    error = new SleepStartAndEndInOneDateRule().Validate(start, end.Value, isNight);

                if (string.IsNullOrEmpty(error)) error = new SleepDurationRule().Validate(start, end.Value, isNight);
            }
            else
            {
                if (string.IsNullOrEmpty(error)) error = new SleepWithoutEndButNotLastRule().Validate(start, dbId);

                if (string.IsNullOrEmpty(error)) error = new SleepIncompleteRule().Validate(dbId);
            }

            if (string.IsNullOrEmpty(error)) error = new SleepIntersectionRule().Validate(start, end, dbId);

            return error;
        }
    }
}
