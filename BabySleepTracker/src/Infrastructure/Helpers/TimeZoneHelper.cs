/*
 * Converts between UTC and app-local time with SelectedOffset, which the other members use
 * whenever no offset is passed. That offset is the device's current offset in Auto mode, the
 * stored offset in Manual mode, and zero otherwise. It is read from preferences again on every
 * access. Parsed offset strings are kept in a static cache, and offsets can be shown as UTC
 * labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class TimeZoneHelper
    {
        /// <summary>
        /// Keyed by the exact input text and never cleared, so each distinct string is parsed once
        /// per process.
        /// </summary>
        private static readonly IDictionary<string, TimeSpan> ZoneCache = new Dictionary<string, TimeSpan>();

        public static TimeSpan SelectedOffset
        {
            get
            {
                return DateAndTimePreferences.TimeZone_TimeZoneMode switch
                {
                    TimeZoneModeEnum.Auto => NodaTimeHelper.GetCurrentTimeZoneOffset(),
                    TimeZoneModeEnum.Manual => TimeSpanHelper.StringToTimeSpan(DateAndTimePreferences.TimeZone_DefaultTimeZone),
                    _ => TimeSpan.Zero
                };
            }
            // The setter always writes the manual offset, but the getter reads it only in Manual
            // mode. In Auto mode, a value set here shows no effect until the mode changes.
            set => DateAndTimePreferences.TimeZone_DefaultTimeZone = TimeSpanHelper.TimeSpanToString(value);
        }

        public static bool IsDifferentOffsetOnDeviceAndApp => DateTimeOffset.Now.Offset != SelectedOffset;

        /// <summary>
        /// Create date time offset, where time set to start of day.
        /// </summary>
        public static DateTimeOffset Date(DateTime? local = null)
        {
            // Only the Date part is kept, so 23:40 becomes 00:00 of the same day, with
            // SelectedOffset attached.
            return FromLocal((local ?? NodaTimeHelper.Now).Date);
        }

        /// <summary>
        /// Create date time offset with date and time.
        /// </summary>
        public static DateTimeOffset Now()
        {
            return FromLocal();
        }

        public static DateTimeOffset FromLocal(DateTime? dateTime = null, TimeSpan? offset = null)
        {
            return DateTimeOffsetHelper.CreateFromLocal(dateTime ?? NodaTimeHelper.Now, offset ?? SelectedOffset);
        }

        public static DateTime DateToLocal(DateTime utc, TimeSpan? offset = null)
        {
            // DateTime.Add keeps the input's Kind, so a Utc-kind input stays Utc even though its
            // value is now local; other kinds are marked Local. For example, 10:00 with +03:00
            // gives 13:00.
            var local = utc.Add(offset ?? SelectedOffset);
            if (local.Kind != DateTimeKind.Utc)
            {
                try
                {
                    local = DateTime.SpecifyKind(local, DateTimeKind.Local);
                }
                catch (Exception e)
                {
                    LogService.Current.Error(e);
                }
            }

            return local;
        }

        public static DateTime FromLocalToUtc(this DateTime local, TimeSpan? offset = null)
        {
            // The inverse of DateToLocal: 13:00 with +03:00 gives 10:00, which is then marked Utc.
            var utc = local.Add(-(offset ?? SelectedOffset));
            if (utc.Kind != DateTimeKind.Utc)
            {
                try
                {
                    utc = DateTime.SpecifyKind(utc, DateTimeKind.Utc);
                }
                catch (Exception exception)
                {
                    LogService.Current.Error(exception);
                }
            }

            return utc;
        }

        public static TimeSpan ParseOffsetString(string offsetString = null)
        {
            TimeSpan result;
            // Blank or null input skips the cache and returns SelectedOffset, which can change
            // between calls.
            if (!string.IsNullOrWhiteSpace(offsetString))
            {
                if (!ZoneCache.ContainsKey(offsetString))
                {
                    ZoneCache[offsetString] = TimeSpanHelper.StringToTimeSpan(offsetString);
                }

                result = ZoneCache[offsetString];
            }
            else
            {
                result = SelectedOffset;
            }

            return result;
        }

        public static string TimeZoneToString(this TimeSpan offset)
        {
            // Writes the sign and the absolute hours as two digits, adding :mm only when minutes
            // are non-zero; the days part is not written.
            string GetPositiveNumber(TimeSpan value)
            {
                var result = new StringBuilder();
                result.Append(value.IsLessThanZero() ? "-" : "+");

                var hours = Math.Abs(value.Hours);
                var minutes = Math.Abs(value.Minutes);

                result.Append($"{hours:D2}");
                if (minutes != 0)
                {
                    result.Append($":{minutes:D2}");
                }

                return result.ToString();
            }

            // Zero gives plain "UTC"; +05:30 gives "UTC+05:30" and -03:00 gives "UTC-03".
            var builder = new StringBuilder("UTC");
            if (offset.IsZero())
            {
                return builder.ToString();
            }

            builder.Append(GetPositiveNumber(offset));

            return builder.ToString();
        }
    }
}
