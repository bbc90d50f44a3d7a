/*
 * Date and time texts in the formats chosen on the date and time settings screen: 24 or 12 hour
 * time, day-first or month-first dates. Every member reads the setting on each call, so a change
 * applies to the next text built. Month names follow the current culture; times are written with
 * the invariant culture so that 12-hour times always carry AM/PM.
 */
using System;
using System.Globalization;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class I18nHelper
{
    public static bool Is24Hours => DateAndTimePreferences.TimeFormat == TimeFormatEnum.H24;

    private static bool IsDayFirst => DateAndTimePreferences.DateFormat == DateFormatEnum.DDMMYYYY;

    /// <summary>
    /// A length of time (an interval, a period, a duration cell in Excel), always on the 24-hour
    /// clock, e.g. 01:30.
    /// </summary>
    public static string TimeSpanFormat => "HH:mm";

    public static string DateShortFormat => IsDayFirst ? "dd.MM.yyyy" : @"MM\/dd\/yyyy";

    public static string DateFullFormat => IsDayFirst ? "dd MMMM yyyy" : "MMMM dd, yyyy";

    public static string DayMonthShortFormat => IsDayFirst ? "dd MMM" : "MMM dd";

    public static string DayMonthFullFormat => IsDayFirst ? "dd MMMM" : "MMMM dd";

    private static string DateMediumFormat => IsDayFirst ? "dd MMM yyyy" : "MMM dd, yyyy";

    private static string TimeFormat => Is24Hours ? "HH:mm" : "hh:mm tt";

    /// <summary>
    /// A null format gives the time of day in the chosen clock.
    /// </summary>
    public static string Time(this DateTime value, string format = null) =>
        value.ToString(format ?? TimeFormat, CultureInfo.InvariantCulture);

    /// <summary>
    /// The clock time in the stamp's own offset.
    /// </summary>
    public static string Time(this DateTimeOffset value, string format = null) => value.DateTime.Time(format);

    /// <summary>
    /// A time of day, or with TimeSpanFormat a length under 24 hours.
    /// </summary>
    public static string Time(this TimeSpan value, string format = null) => new DateTime(value.Ticks).Time(format);

    public static string DateShort(this DateTime value) => value.ToString(DateShortFormat);

    public static string DateMedium(this DateTime value) => value.ToString(DateMediumFormat);

    public static string DateFull(this DateTime value) => value.ToString(DateFullFormat);

    public static string DayMonthShort(this DateTime value) => value.ToString(DayMonthShortFormat);

    public static string DayMonthFull(this DateTime value) => value.ToString(DayMonthFullFormat);

    public static string DayMonthFull(this DateTimeOffset value) => value.DateTime.DayMonthFull();
}
