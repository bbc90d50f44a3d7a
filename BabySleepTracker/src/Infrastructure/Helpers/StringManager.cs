/*
 * Turns counts and time spans into display text. Each unit word comes from localized resources in
 * three grammatical forms, and TextPluralHelper picks the right one. The private WriteWithSpace
 * then joins each word to its number with single spaces. Duration methods fold days into hours and
 * drop seconds, while age methods split a month count into years and months. The span and
 * FormattedString builders pass each part to SpanFactory, so numbers and unit words can have
 * different font sizes and weights.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class StringManager
    {
        #region StringAssembling.

        /// <summary>
        /// Each wrapper passes the count and its three resource strings in the order _1, _2, _5.
        /// For example, 1 picks the _1 word, 3 the _2 word, and 0 or 11 the _5 word. The nominative
        /// and genitive methods differ only in the resources they pass.
        /// </summary>
        public static string GetHoursDurationNominative(int value)
        {
            return TextPluralHelper.GetPluralForm(value, LocalizedResources.Hour_Nominative_1, LocalizedResources.Hour_Nominative_2, LocalizedResources.Hour_Nominative_5);
        }

        public static string GetHoursDurationGenitive(int value)
        {
            return TextPluralHelper.GetPluralForm(value, LocalizedResources.Hour_Genitive_1, LocalizedResources.Hour_Genitive_2, LocalizedResources.Hour_Genitive_5);
        }

        public static string GetMinutesDurationNominative(int value)
        {
            return TextPluralHelper.GetPluralForm(value, LocalizedResources.Minute_Nominative_1, LocalizedResources.Minute_Nominative_2, LocalizedResources.Minute_Nominative_5);
        }

        public static string GetMinutesDurationGenitive(int value)
        {
            return TextPluralHelper.GetPluralForm(value, LocalizedResources.Minute_Genitive_1, LocalizedResources.Minute_Genitive_2, LocalizedResources.Minute_Genitive_5);
        }

        public static string GetDaysDurationNominative(int value)
        {
            return TextPluralHelper.GetPluralForm(value, LocalizedResources.Day_Nominative_1, LocalizedResources.Day_Nominative_2, LocalizedResources.Day_Nominative_5);
        }

        public static string GetWeeksDurationNominative(int weeks)
        {
            return TextPluralHelper.GetPluralForm(weeks, LocalizedResources.Week_Nominative_1, LocalizedResources.Week_Nominative_2, LocalizedResources.Week_Nominative_5);
        }

        public static string GetMonthDurationNominative(int value)
        {
            return TextPluralHelper.GetPluralForm(value, LocalizedResources.Month_Nominative_1, LocalizedResources.Month_Nominative_2, LocalizedResources.Month_Nominative_5);
        }

        public static string GetMonthDurationGenitive(int value)
        {
            return TextPluralHelper.GetPluralForm(value, LocalizedResources.Month_Genitive_1, LocalizedResources.Month_Genitive_2, LocalizedResources.Month_Genitive_5);
        }

        public static string GetYearDurationNominative(int value)
        {
            return TextPluralHelper.GetPluralForm(value, LocalizedResources.Year_Nominative_1, LocalizedResources.Year_Nominative_2, LocalizedResources.Year_Nominative_5);
        }

        public static string GetYearDurationGenitive(int year)
        {
            return TextPluralHelper.GetPluralForm(year, LocalizedResources.Year_Genitive_1, LocalizedResources.Year_Genitive_2, LocalizedResources.Year_Genitive_5);
        }

        public static string GetDaySleepCountNominative(int count)
        {
            return TextPluralHelper.GetPluralForm(count, LocalizedResources.Sleep_Nominative_1, LocalizedResources.Sleep_Nominative_2, LocalizedResources.Sleep_Nominative_5);
        }

        public static string GetDaySleepCountGenitive(int count)
        {
            return TextPluralHelper.GetPluralForm(count, LocalizedResources.Sleep_Genitive_1, LocalizedResources.Sleep_Genitive_2, LocalizedResources.Sleep_Genitive_5);
        }

        #endregion

        /// <summary>
        /// Gives text such as "27" plus the hour word, then "5" plus the minute word, for 1 day 3 h
        /// 5 min 40 s. withZeroMessage decides whether spans under a minute, zero spans or negative
        /// spans get a placeholder or an empty string.
        /// </summary>
        public static string GetDurationString(this TimeSpan duration, bool withZeroMessage = true)
        {
            var sb = new StringBuilder();
            if (duration.IsGreatThanZero())
            {
                // Days count 24 hours each, so 2 days 1 hour gives 49, and the hour word is
                // pluralized for 49 rather than 1.
                var totalHours = Math.Abs(duration.Hours) + 24 * Math.Abs(duration.Days);
                if (totalHours != 0)
                {
                    WriteWithSpace(sb, totalHours, GetHoursDurationNominative(totalHours));
                }

                var minutes = Math.Abs(duration.Minutes);
                if (minutes != 0)
                {
                    WriteWithSpace(sb, minutes, GetMinutesDurationNominative(minutes));
                }

                // A positive span under one minute, such as 40 seconds, leaves the builder empty
                // and so gets the less-than-a-minute text; with withZeroMessage false it stays
                // empty.
                if (sb.Length == 0 && withZeroMessage)
                {
                    sb.Append(LocalizedResources.Common_Duration_LessMinute);
                }
            }
            else if (duration.IsLessThanZero())
            {
                // A negative span is reported as not started; without the flag the result is an
                // empty string.
                if (withZeroMessage)
                {
                    sb.Append(LocalizedResources.Common_Duration_NotStarted);
                }
            }
            else if (withZeroMessage)
            {
                sb.Append(LocalizedResources.Common_Duration_LessMinute);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Branches the same way as GetDurationString but uses short unit suffixes and always
        /// writes the placeholders. For example, 1 day 2 h 30 min gives "26" with the short hour
        /// suffix, then "30" with the short minute suffix.
        /// </summary>
        public static string GetDurationShortString(TimeSpan duration)
        {
            var sb = new StringBuilder();
            if (duration.IsGreatThanZero())
            {
                var totalHours = Math.Abs(duration.Hours) + 24 * Math.Abs(duration.Days);
                if (totalHours != 0)
                {
                    WriteWithSpace(sb, totalHours, LocalizedResources.Hour_Short);
                }

                var minutes = duration.Minutes;
                if (minutes != 0)
                {
                    WriteWithSpace(sb, minutes, LocalizedResources.Minute_Short);
                }

                if (sb.Length == 0)
                {
                    sb.Append(LocalizedResources.Common_Duration_LessMinute);
                }
            }
            else if (duration.IsLessThanZero())
            {
                sb.Append(LocalizedResources.Common_Duration_NotStarted);
            }
            else
            {
                sb.Append(LocalizedResources.Common_Duration_LessMinute);
            }

            return sb.ToString();
        }

        public static IList<Span> GetDurationSpans(this TimeSpan time, double primaryFontSize, double secondaryFontSize)
        {
            // Capacity 7 fits the largest case: three spans for hours (number, space, unit), one
            // separating space, then three spans for minutes.
            var result = new List<Span>(7);

            // There is no sign check here: parts are taken as absolute values, so -1 h 20 min
            // gives the same spans as 1 h 20 min. A span under a minute gives an empty list.
            var totalHoursCount = Math.Abs(time.Hours) + 24 * Math.Abs(time.Days);
            if (totalHoursCount > 0)
            {
                result.Add(SpanFactory.Default(totalHoursCount, primaryFontSize, FontAttributes.Bold));
                result.Add(SpanFactory.Default(" ", secondaryFontSize));
                result.Add(SpanFactory.Default(GetHoursDurationNominative(totalHoursCount), secondaryFontSize));
            }

            var minutes = Math.Abs(time.Minutes);
            if (minutes > 0)
            {
                // The separator goes in only after an hours group, so a 45-minute span starts
                // straight with its bold number.
                if (result.Count > 0)
                {
                    result.Add(SpanFactory.Default(" ", secondaryFontSize));
                }

                result.Add(SpanFactory.Default(minutes, primaryFontSize, FontAttributes.Bold));
                result.Add(SpanFactory.Default(" ", secondaryFontSize));
                result.Add(SpanFactory.Default(GetMinutesDurationNominative(minutes), secondaryFontSize));
            }

            return result;
        }

        public static string GetSleepCountString(int sleepCount)
        {
            // For 3 this gives "3 " plus the _2 sleep word; for 5 it gives the _5 word.
            return sleepCount.ToString(CultureInfo.CurrentCulture) + " " + GetDaySleepCountNominative(sleepCount);
        }

        /// <summary>
        /// 14 gives "1" with the year word and "2" with the month word. 24 gives only the year
        /// part, because a zero remainder is skipped. Values below 12 give months alone, so 0 gives
        /// "0" with the _5 month word.
        /// </summary>
        public static string GetAgeNominativeString(int totalMonth)
        {
            var sb = new StringBuilder();
            if (totalMonth >= 12)
            {
                var year = GetYearsCount(totalMonth);
                var month = GetMonthCount(totalMonth);

                WriteWithSpace(sb, year, GetYearDurationNominative(year));
                if (month != 0)
                {
                    WriteWithSpace(sb, month, GetMonthDurationNominative(month));
                }
            }
            else
            {
                WriteWithSpace(sb, totalMonth, GetMonthDurationNominative(totalMonth));
            }

            return sb.ToString();
        }

        public static string GetAgeGenitiveString(int totalMonths)
        {
            var sb = new StringBuilder();
            if (totalMonths >= 12)
            {
                var year = GetYearsCount(totalMonths);
                var month = GetMonthCount(totalMonths);

                WriteWithSpace(sb, year, GetYearDurationGenitive(year));
                if (month != 0)
                {
                    WriteWithSpace(sb, month, GetMonthDurationGenitive(month));
                }
            }
            else
            {
                WriteWithSpace(sb, totalMonths, GetMonthDurationGenitive(totalMonths));
            }

            return sb.ToString();
        }

        public static string GetMonthInterval(int monthStart, int monthEnd)
        {
            // Equal bounds give one nominative age. Otherwise both bounds take genitive forms
            // joined by " - ", so 3 and 6 give the text for 3 months, " - ", then the text for 6
            // months.
            return monthStart.Equals(monthEnd) ? GetAgeNominativeString(monthStart) : GetAgeGenitiveString(monthStart) + " - " + GetAgeGenitiveString(monthEnd);
        }

        public static string GetHoursAndMinutesString(this TimeSpan time)
        {
            return TimeSpanHelper.ToSumString(time, "");
        }

        public static string GetDatePeriodHeader(DateTime startDate, DateTime endDate)
        {
            // When the month numbers match, the month name is written once at the end in the
            // current culture, as "03-09" followed by the name. Otherwise each date gets its own
            // short day-month form.
            if (startDate.Month == endDate.Month)
            {
                return $"{startDate:dd}-{endDate:dd MMMM}";
            }

            return I18nHelper.DayMonthShort(startDate) + "-" + I18nHelper.DayMonthShort(endDate);
        }

        #region Private

        private static int GetYearsCount(int months)
        {
            return months / 12;
        }

        private static int GetMonthCount(int months)
        {
            return months % 12;
        }

        /// <summary>
        /// Puts a space before the part only when the builder already has text, so joined parts
        /// never start with a space or double one. An int value is written with the current
        /// culture.
        /// </summary>
        private static void WriteWithSpace(StringBuilder sb, object value, string suffix)
        {
            if (sb.Length > 0)
            {
                sb.Append(" ");
            }

            sb.Append(value);
            sb.Append(" ");
            sb.Append(suffix);
        }
        #endregion

        public static string GetSleepTimeString(bool isNight)
        {
            return isNight ? LocalizedResources.NightSleep : LocalizedResources.DaySleep;
        }

        /// <summary>
        /// Gives one header span: the bold value in the given pattern, or in
        /// I18nHelper.DateFullFormat when no pattern is passed. A null input gets a
        /// secondary-styled placeholder instead.
        /// </summary>
        public static FormattedString GetDateInputFormattedString(DateTime? input, string format = null)
        {
            var result = new FormattedString();
            if (format == null)
            {
                format = I18nHelper.DateFullFormat;
            }

            if (input.HasValue)
            {
                result.Spans.Add(SpanFactory.Primary(input.Value.ToString(format), FontSizes.Header, FontAttributes.Bold));
            }
            else
            {
                result.Spans.Add(SpanFactory.Secondary(LocalizedResources.Date, FontSizes.Header));
            }

            return result;
        }

        /// <summary>
        /// Same shape as the date version; the format is passed to I18nHelper.Time even when it is
        /// null.
        /// </summary>
        public static FormattedString GetTimeInputFormattedString(TimeSpan? input, string format = null)
        {
            var result = new FormattedString();
            if (input.HasValue)
            {
                result.Spans.Add(SpanFactory.Primary(I18nHelper.Time(input.Value, format), FontSizes.Header, FontAttributes.Bold));
            }
            else
            {
                result.Spans.Add(SpanFactory.Secondary(LocalizedResources.Time, FontSizes.Header));
            }

            return result;
        }
    }
}
