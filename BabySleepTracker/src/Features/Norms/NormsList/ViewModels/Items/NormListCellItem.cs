/*
 * Turns one sleep norm DTO into a list cell. The constructor keeps the DTO, its database id and
 * its month range, then builds one row per metric whose minimum and maximum are both usable. There
 * are five duration metrics, added only when both bounds pass IsGreatThanZero, and two count
 * metrics, added when both nullable bounds have a value. PresentationMonthCount renders the month
 * range as years and months, with word forms from StringManager. IsNormForCurrentAge is set by the
 * list view model after construction.
 */
using BabySleepTracker.Features.Norms.NormsList.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.Sleeps;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Resources;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BabySleepTracker.Features.Norms.NormsList.ViewModels.Items
{
    public sealed class NormListCellItem : CellItemBase
    {
        public NormListCellItem(SleepNormDto norm, int currentAgeInMonth)
        {
            InnerItem = norm;

            Id = norm.DbId;
            MonthCount = (norm.MonthMin, norm.MonthMax);

            var rows = new List<SleepNormRowModel>();

            // Both bounds must pass the check; if either fails the metric gets no row at all.
            if (norm.NightSleepDurationMin.IsGreatThanZero() && norm.NightSleepDurationMax.IsGreatThanZero())
            {
                var min = new SleepDurationStats("ss_night_sleep_duration", norm.NightSleepDurationMin);
                var max = new SleepDurationStats("ss_night_sleep_duration", norm.NightSleepDurationMax);
                rows.Add(new SleepNormRowModel()
                {
                    Header = LocalizedResources.NightSleep_Duration,
                    MinValue = min,
                    MaxValue = max
                });
            }
            if (norm.DaySleepDurationMin.IsGreatThanZero() && norm.DaySleepDurationMax.IsGreatThanZero())
            {
                var min = new SleepDurationStats("ss_day_sleep_duration", norm.DaySleepDurationMin);
                var max = new SleepDurationStats("ss_day_sleep_duration", norm.DaySleepDurationMax);
                rows.Add(new SleepNormRowModel()
                {
                    Header = LocalizedResources.DaySleep_Duration,
                    MinValue = min,
                    MaxValue = max
                });
            }

            if (norm.WakeDurationMin.IsGreatThanZero() && norm.WakeDurationMax.IsGreatThanZero())
            {
                var min = new SleepDurationStats("ss_wake_duration", norm.WakeDurationMin);
                var max = new SleepDurationStats("ss_wake_duration", norm.WakeDurationMax);
                rows.Add(new SleepNormRowModel()
                {
                    Header = LocalizedResources.Wake_Duration,
                    MinValue = min,
                    MaxValue = max
                });
            }
            if (norm.DayWakeDurationMin.IsGreatThanZero() && norm.DayWakeDurationMax.IsGreatThanZero())
            {
                var min = new SleepDurationStats("ss_day_wake_duration", norm.DayWakeDurationMin);
                var max = new SleepDurationStats("ss_day_wake_duration", norm.DayWakeDurationMax);
                // This row and the ones after it take their header from the stats object's Text,
                // while the first three use a localized resource directly.
                rows.Add(new SleepNormRowModel()
                {
                    Header = min.Text,
                    MinValue = min,
                    MaxValue = max
                });
            }
            if (norm.NightWakeDurationMin.IsGreatThanZero() && norm.NightWakeDurationMax.IsGreatThanZero())
            {
                var min = new SleepDurationStats("ss_night_wake_duration", norm.NightWakeDurationMin);
                var max = new SleepDurationStats("ss_night_wake_duration", norm.NightWakeDurationMax);
                rows.Add(new SleepNormRowModel()
                {
                    Header = min.Text,
                    MinValue = min,
                    MaxValue = max
                });
            }

            // Counts only need a value, so a zero count still produces a row, unlike the duration
            // checks above.
            if (norm.DaySleepCountMin.HasValue)
            {
                if (norm.DaySleepCountMax.HasValue)
                {
                    var min = new SleepCountStats("ss_day_sleep_count", norm.DaySleepCountMin.Value);
                    var max = new SleepCountStats("ss_day_sleep_count", norm.DaySleepCountMax.Value);
                    rows.Add(new SleepNormRowModel()
                    {
                        Header = min.Text,
                        MinValue = min,
                        MaxValue = max
                    });
                }
            }
            if (norm.NightSleepCountMin.HasValue)
            {
                if (norm.NightSleepCountMax.HasValue)
                {
                    var min = new SleepCountStats("ss_night_sleep_count", norm.NightSleepCountMin.Value);
                    var max = new SleepCountStats("ss_night_sleep_count", norm.NightSleepCountMax.Value);
                    rows.Add(new SleepNormRowModel()
                    {
                        Header = min.Text,
                        MinValue = min,
                        MaxValue = max
                    });
                }
            }

            // Rows always come in a fixed order: night sleep, day sleep, wake, day wake, night
            // wake, day sleep count, night sleep count, skipping any metric that was left out.
            Rows = new ObservableCollection<SleepNormRowModel>(rows);
        }

        /// <summary>
        /// The database id, used by the list view model to delete the norm.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Kept so the editor can be given a clone of the original DTO.
        /// </summary>
        public SleepNormDto InnerItem { get; }

        /// <summary>
        /// The norm's MonthMin and MonthMax, in that order.
        /// </summary>
        public (int min, int max) MonthCount { get; }

        public ObservableCollection<SleepNormRowModel> Rows { get; }

        public string PresentationMonthCount
        {
            get
            {
                string value;
                // A range gets "start - end"; a single month value gets one phrase.
                if (MonthCount.min != MonthCount.max)
                {
                    string start, end;
                    int minCountYears = GetYearsCount(MonthCount.min);
                    int minCountMonth = GetMonthCount(MonthCount.min);
                    int maxCountYears = GetYearsCount(MonthCount.max);
                    int maxCountMonth = GetMonthCount(MonthCount.max);
                    // Both ends under a year: only the end carries the month word, e.g. (3, 6)
                    // gives "3 - 6" plus the month word.
                    if (minCountYears == 0 && maxCountYears == 0)
                    {
                        start = minCountMonth.ToString();
                        end = $"{maxCountMonth} {StringManager.GetMonthDurationNominative(maxCountMonth)}";
                    }

                    else if (minCountYears == 0 && maxCountYears > 0)
                    {
                        // Start in months, end in years plus any leftover months, e.g. (6, 18)
                        // gives "6 months - 1 year 6 months" in the localized words, and (6, 24)
                        // drops the end's month part.
                        start = $"{minCountMonth} {StringManager.GetMonthDurationNominative(minCountMonth)}";
                        end = $"{maxCountYears} {StringManager.GetYearDurationNominative(maxCountYears)}";
                        if (maxCountMonth > 0)
                            end += " " + $"{maxCountMonth} {StringManager.GetMonthDurationNominative(maxCountMonth)}";
                    }
                    else
                    {
                        // Remaining case, both ends written as years plus any nonzero months, e.g.
                        // (12, 30) gives "1 year - 2 years 6 months" in localized words.
                        start = $"{minCountYears} {StringManager.GetYearDurationNominative(minCountYears)}";
                        if (minCountMonth > 0)
                        {
                            start += $" {minCountMonth} {StringManager.GetMonthDurationNominative(minCountMonth)}";
                        }
                        end = $"{maxCountYears} {StringManager.GetYearDurationNominative(maxCountYears)}";
                        if (maxCountMonth > 0)
                        {
                            end += $" {maxCountMonth} {StringManager.GetMonthDurationNominative(maxCountMonth)}";
                        }
                    }

                    value = start + " - " + end;
                }
                else
                {
                    // A single value of 12 or more is split into years and months, e.g. 18 gives
                    // "1 year 6 months" and 12 gives just "1 year"; below 12, such as 5, it stays
                    // in months.
                    if (MonthCount.min >= 12)
                    {
                        int yearCount = GetYearsCount(MonthCount.min);
                        int monthCount = GetMonthCount(MonthCount.min);
                        value = yearCount.ToString() + " " + StringManager.GetYearDurationNominative(yearCount);
                        if (monthCount != 0)
                        {
                            value += " " + monthCount.ToString() + " " + StringManager.GetMonthDurationNominative(monthCount);
                        }
                    }
                    else
                        value = MonthCount.min.ToString() + " " + StringManager.GetMonthDurationNominative(MonthCount.min);
                }
                return value;
            }
        }

        /// <summary>
        /// Set by the list view model after construction from the month bounds and the child's age.
        /// </summary>
        public bool IsNormForCurrentAge { get; set; }

        /// <summary>
        /// Integer division keeps whole years only, e.g. 30 months gives 2.
        /// </summary>
        private static int GetYearsCount(int months) => months / 12;

        /// <summary>
        /// The remainder left after the whole years, e.g. 30 months gives 6.
        /// </summary>
        private static int GetMonthCount(int months) => months % 12;
    }
}
