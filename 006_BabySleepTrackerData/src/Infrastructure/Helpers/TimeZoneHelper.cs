/*
 * Converts between the UTC times kept in storage and the local times shown in the app by adding or
 * subtracting a fixed offset. The offset comes from an explicit argument or a parsed offset
 * string. If neither is given, it comes from the selected zone, which is read from settings on
 * every access. The record converters call DateToLocal when reading and DateToUtc when writing,
 * with the same offset, so a round trip gives back the original time.
 */
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Models.Enums;
using NodaTime;
using System;


namespace BabySleepTracker.Data.Infrastructure.Helpers
{
    public static class TimeZoneHelper
    {
        /// <summary>
        /// In Auto mode the offset is the device's current one. In Manual mode it is parsed from
        /// the saved default string, and any other mode gives zero. The setter only saves the
        /// default string and does not change the mode, so in Auto mode a value that was set is not
        /// read back.
        /// </summary>
        public static TimeSpan SelectedTimeZone
        {
            get
            {
                switch (TimeZoneSettings.TimeZone_TimeZoneMode)
                {
                    case TimeZoneModeEnum.Auto:
                        // Only the second item of the returned tuple is used as the offset.
                        return NodaTimeHelper.GetCurrentTimeZoneOffset().Item2;
                    case TimeZoneModeEnum.Manual:
                        return TimeSpanHelper.FromString(TimeZoneSettings.TimeZone_DefaultTimeZone);
                    default:
                        return TimeSpan.Zero;
                }
            }
            set
            {
                TimeZoneSettings.TimeZone_DefaultTimeZone = TimeSpanHelper.ToString(value);
            }
        }

        /// <summary>
        /// Adds the offset, so 08:00 with an offset of +3 hours becomes 11:00, and the result is
        /// marked Local. An input whose Kind is already Utc keeps Kind Utc, because Add keeps the
        /// input's Kind. A null offset means the selected zone.
        /// </summary>
        public static DateTime DateToLocal(DateTime utc, TimeSpan? offset = null)
        {
            if (offset == null)
            {
                offset = SelectedTimeZone;
            }

            DateTime sleepStartTime = utc.Add(offset.Value);
            if (sleepStartTime.Kind != DateTimeKind.Utc)
            {
                try
                {
                    sleepStartTime = DateTime.SpecifyKind(sleepStartTime, DateTimeKind.Local);
                }
                catch (Exception exception)
                {
                    LogService.Current.Error(exception);
                }
            }
            return sleepStartTime;
        }

        /// <summary>
        /// A null or blank offset string falls back to the selected zone through
        /// GetOffsetFromString.
        /// </summary>
        public static DateTime DateToLocal(DateTime utc, string offsetString = null)
        {
            return DateToLocal(utc, GetOffsetFromString(offsetString));
        }

        public static DateTime DateToUtc(DateTime local, TimeSpan? offset = null)
        {
            if (offset == null)
            {
                offset = SelectedTimeZone;
            }

            // Subtracts the offset, so 11:00 with an offset of +3 hours becomes 08:00, the inverse
            // of DateToLocal. The result is always marked Utc, except where SpecifyKind throws,
            // which is logged and leaves the unmarked value.
            DateTime sleepStartTime = local.Add(-offset.Value);
            if (sleepStartTime.Kind != DateTimeKind.Utc)
            {
                try
                {
                    sleepStartTime = DateTime.SpecifyKind(sleepStartTime, DateTimeKind.Utc);
                }
                catch (Exception exception)
                {
                    LogService.Current.Error(exception);
                }
            }
            return sleepStartTime;
        }

        /// <summary>
        /// A null, empty or whitespace string gives the selected zone rather than zero, so records
        /// saved without an offset follow the current setting.
        /// </summary>
        public static TimeSpan GetOffsetFromString(string offsetString = null)
        {
            if (string.IsNullOrWhiteSpace(offsetString))
            {
                return SelectedTimeZone;
            }
            return TimeSpanHelper.FromString(offsetString);
        }
    }
}
