/*
 * Turns a date range into localized age text. The period is split into years, months and days, and
 * each positive part is written with its localized unit word. Parts are joined by the separator,
 * and zero parts are dropped.
 */
using System;
using System.Text;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Resources;
using NodaTime;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class AgeHelper
{
    public static string GetAgeStringInYearsMonthDays(DateTime startDate, DateTime endDate, string separator = ", ")
    {
        // If the period is 1 year, 0 months and 5 days, the result is "1 <year word>, 5 <day
        // word>" with no months part.
        var period = NodaTimeHelper.GetPeriod(startDate, endDate, PeriodUnits.YearMonthDay);

        var stringBuilder = new StringBuilder();
        if (period.Years > 0)
        {
            stringBuilder.Append($"{period.Years} {StringManager.GetYearDurationNominative(period.Years)}");
        }

        if (period.Months > 0)
        {
            if (stringBuilder.Length > 0)
                stringBuilder.Append(separator);

            stringBuilder.Append($"{period.Months} {StringManager.GetMonthDurationNominative(period.Months)}");
        }

        if (period.Days > 0)
        {
            if (stringBuilder.Length > 0)
                stringBuilder.Append(separator);

            stringBuilder.Append($"{period.Days} {StringManager.GetDaysDurationNominative(period.Days)}");
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// When no part is positive, for example on the birth day itself, the result is empty and the
    /// localized newborn text is used instead.
    /// </summary>
    public static string GetAgeString(DateTime birthDate)
    {
        var age = GetAgeStringInYearsMonthDays(birthDate, NodaTimeHelper.Today);

        age = string.IsNullOrEmpty(age) ? LocalizedResources.Newborn_Boy : age;

        return age;
    }

    public static string GetAgeStringInWeeks(DateTime start, DateTime end)
    {
        var period = NodaTimeHelper.GetPeriod(start, end, PeriodUnits.Weeks);

        // A span under one whole week yields an empty string instead of "0 weeks".
        if (period.Weeks <= 0)
        {
            return string.Empty;
        }

        return $"{period.Weeks} {StringManager.GetWeeksDurationNominative(period.Weeks)}";
    }
}
