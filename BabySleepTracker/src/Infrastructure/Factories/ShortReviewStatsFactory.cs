/*
 * Turns a day's sleep and wake entries into the short-review statistics a caller asks for, with
 * one stats object per requested type, returned in the order of the request. For each type it asks
 * NewStatsCalculator for a duration, count, average, time of day or indexed value and wraps the
 * result in the matching stats class. When a norm is supplied, the sleep and wake totals and the
 * sleep counts are built as norm-aware variants that also receive the age in months. The remaining
 * types ignore the norm and carry the date instead. Types with no branch end as null and are left
 * out, so the output can be shorter than the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.SleepStats;
using BabySleepTracker.Models.Stats.SleepStats.Wake;
using BabySleepTracker.Data.Models.Dto.Norms;

namespace BabySleepTracker.Infrastructure.Factories
{
    /// <summary>
    /// Has no fields, so each result depends only on the arguments of one call and on what
    /// NewStatsCalculator returns for them.
    /// </summary>
    public static class ShortReviewStatsFactory
    {
        /// <summary>
        /// statTypes is a params array, so callers list the wanted types inline. Calling with none
        /// yields an empty list, while passing null explicitly makes statTypes.Length throw a
        /// NullReferenceException. Repeating a type repeats its entry: SleepTotal, MorningWakeUp,
        /// SleepTotal with a null norm yields TotalSleepStats, AwakeningTimeStats, TotalSleepStats.
        /// sleepsAndWakes goes to the calculator once per requested type and is not changed here.
        /// </summary>
        public static IReadOnlyCollection<IStats> CalculateShortReviewStats(IReadOnlyCollection<ISleepOrWakeDto> sleepsAndWakes, DateTime date,
            SleepNormDto norm, int ageInMonth, params ShortReviewStatsTypeEnum[] statTypes)
        {
            // Capacity is an upper bound taken from the request, and skipped types leave it partly
            // unused. For example, three requested types of which one is unhandled give a list of
            // two items with room for three.
            var stats = new List<IStats>(statTypes.Length);
            foreach (var t in statTypes)
            {
                // Reset to null on every pass, so a type that matches no branch stays null and is
                // dropped by the check at the end of the loop.
                IStats stat = null;
                // The first eight types go through if/else because each chooses between a plain
                // and a norm-aware stats class. All other types are handled by the switch further
                // down, where the norm plays no part.
                if (t == ShortReviewStatsTypeEnum.SleepTotal)
                {
                    // Both as the time of day asks for sleep across day and night together, which
                    // is what makes this the total rather than the night or day figure.
                    var sleepDuration = NewStatsCalculator.GetDuration(sleepsAndWakes, StatsQueryTypeEnum.Sleep, StatsQueryTimeOfDayEnum.Both);
                    // norm does not affect, because fact of sleep always goes first, and only then the norm
                    stat = norm == null ? (IStats)new TotalSleepStats(sleepDuration) :
                        new TotalSleepWithNormStats(sleepDuration, norm, ageInMonth);
                }
                else if (t == ShortReviewStatsTypeEnum.SleepNightTime)
                {
                    var sleepDuration = NewStatsCalculator.GetDuration(sleepsAndWakes, StatsQueryTypeEnum.Sleep, StatsQueryTimeOfDayEnum.Night);
                    // norm does not affect, because fact of sleep always goes first, and only then the norm
                    stat = norm == null ? (IStats)new NightSleepStats(sleepDuration) :
                        new NightSleepWithNormStats(sleepDuration, norm, ageInMonth);
                }
                else if (t == ShortReviewStatsTypeEnum.SleepDayTime)
                {
                    var sleepDuration = NewStatsCalculator.GetDuration(sleepsAndWakes, StatsQueryTypeEnum.Sleep, StatsQueryTimeOfDayEnum.Day);
                    // norm does not affect, because fact of sleep always goes first, and only then the norm
                    stat = norm == null ? (IStats)new DaySleepStats(sleepDuration) :
                        new DaySleepWithNormStats(sleepDuration, norm, ageInMonth);
                }
                else if (t == ShortReviewStatsTypeEnum.WakeTotal)
                {
                    // Wake time is measured by the same calculator call as sleep, with Wake in
                    // place of Sleep. The plain or norm-aware class is chosen by the same null
                    // test on norm.
                    var wakeDuration = NewStatsCalculator.GetDuration(sleepsAndWakes, StatsQueryTypeEnum.Wake, StatsQueryTimeOfDayEnum.Both);
                    // The (IStats) cast gives both branches of the conditional the common type
                    // IStats, matching the variable it is assigned to, since the plain and
                    // norm-aware classes are different types.
                    stat = norm == null ? (IStats)new TotalWakeDurationStats(wakeDuration) :
                        new TotalWakeDurationWithNormStats(wakeDuration, norm, ageInMonth);
                }
                else if (t == ShortReviewStatsTypeEnum.WakeNight)
                {
                    var wakeDuration = NewStatsCalculator.GetDuration(sleepsAndWakes, StatsQueryTypeEnum.Wake, StatsQueryTimeOfDayEnum.Night);
                    stat = norm == null ? (IStats)new NightWakeStats(wakeDuration) :
                        new NightWakeWithNormStats(wakeDuration, norm, ageInMonth);
                }
                else if (t == ShortReviewStatsTypeEnum.WakeDay)
                {
                    var wakeDuration = NewStatsCalculator.GetDuration(sleepsAndWakes, StatsQueryTypeEnum.Wake, StatsQueryTimeOfDayEnum.Day);
                    stat = norm == null ? (IStats)new DayWakeDurationStats(wakeDuration) :
                        new DayWakeDurationWithNormStats(wakeDuration, norm, ageInMonth);
                } 
                else if (t == ShortReviewStatsTypeEnum.SleepDayCount)
                {
                    // These two types count sleep entries instead of summing their length. This
                    // method builds only day and night counts, not a combined count.
                    var count = NewStatsCalculator.GetCount(sleepsAndWakes, StatsQueryTypeEnum.Sleep, StatsQueryTimeOfDayEnum.Day);
                    stat = norm == null ? (IStats)new DaySleepCountStats(count) :
                        new DaySleepCountWithNormStats(count, norm, ageInMonth);
                }
                else if (t == ShortReviewStatsTypeEnum.SleepNightCount)
                {
                    var count = NewStatsCalculator.GetCount(sleepsAndWakes, StatsQueryTypeEnum.Sleep, StatsQueryTimeOfDayEnum.Night);
                    stat = norm == null ? (IStats)new NightSleepCountStats(count) :
                        new NightSleepCountWithNormStats(count, norm, ageInMonth);
                }
                else
                {
                    // Every type not matched above lands here. These stats take the date rather
                    // than the norm, so whether norm is null makes no difference to them.
                    switch (t)
                    {
                        case ShortReviewStatsTypeEnum.TotalSleepAndWake:
                            // Both for the query type and Both for the time of day mean sleep and
                            // wake entries of every period are summed together.
                            var totalDuration = NewStatsCalculator.GetDuration(sleepsAndWakes, StatsQueryTypeEnum.Both, StatsQueryTimeOfDayEnum.Both);
                            stat = new TotalSleepAndWakeStats(totalDuration, date);
                            break;
                        case ShortReviewStatsTypeEnum.SleepAverageNight:
                            // An average over night sleep entries. What an empty set of entries
                            // averages to is decided by GetAverageDuration, not in this method.
                            var averageNight = NewStatsCalculator.GetAverageDuration(sleepsAndWakes, StatsQueryTypeEnum.Sleep,
                                StatsQueryTimeOfDayEnum.Night);
                            stat = new AverageNightStats(averageNight, date);
                            break;
                        case ShortReviewStatsTypeEnum.SleepAverageDay:
                            var averageDay = NewStatsCalculator.GetAverageDuration(sleepsAndWakes, StatsQueryTypeEnum.Sleep,
                                StatsQueryTimeOfDayEnum.Day);
                            stat = new AverageDayStats(averageDay, date);
                            break;
                        case ShortReviewStatsTypeEnum.WakeNightAverage:
                            var nightWakeAverage = NewStatsCalculator.GetAverageDuration(sleepsAndWakes, StatsQueryTypeEnum.Wake,
                                StatsQueryTimeOfDayEnum.Night);
                            stat = new AverageNightWakeDurationStats(nightWakeAverage, date);
                            break;
                        case ShortReviewStatsTypeEnum.WakeDayAverage:
                            var dayWakeAverage = NewStatsCalculator.GetAverageDuration(sleepsAndWakes, StatsQueryTypeEnum.Wake,
                                StatsQueryTimeOfDayEnum.Day);
                            stat = new AverageDayWakeDurationStats(dayWakeAverage, date);
                            break;
                        case ShortReviewStatsTypeEnum.WakeBeforeNight:
                            // These calculator calls receive a fresh array made by ToArray, and
                            // each requested type of this kind makes its own copy of the input.
                            var wakeBefereNight = NewStatsCalculator.GetWakeBeforeNight(sleepsAndWakes.ToArray());
                            stat = new WakeBeforeNightDurationStats(wakeBefereNight, date);
                            break;
                        case ShortReviewStatsTypeEnum.WakeAfterNight:
                            // Index 0 of GetWakeBetweenDaySleeps is the one used for the
                            // wake-after-night stat. Indexes 1 and 2 below serve the wakes between
                            // the first and second and the second and third day sleeps.
                            var wakeAfterNight = NewStatsCalculator.GetWakeBetweenDaySleeps(sleepsAndWakes.ToArray(), 0);
                            stat = new WakeAfterNightDurationStats(wakeAfterNight, date);
                            break;
                        case ShortReviewStatsTypeEnum.MorningWakeUp:
                            // GetAwakeningTime and GetNightSleepBeginTime take the collection as
                            // it is, without an array copy.
                            var awakeingTime = NewStatsCalculator.GetAwakeningTime(sleepsAndWakes);
                            stat = new AwakeningTimeStats(awakeingTime, date);
                            break;
                        case ShortReviewStatsTypeEnum.NightSleepBeginTime:
                            var nighBeginTime = NewStatsCalculator.GetNightSleepBeginTime(sleepsAndWakes);
                            stat = new NightBeginStats(nighBeginTime, date);
                            break;
                        case ShortReviewStatsTypeEnum.WakeBetween1And2DayDuration:
                            // Index 1 here and 2 in the next case continue the numbering that
                            // starts with 0 for the wake after night.
                            var wake1To2Day = NewStatsCalculator.GetWakeBetweenDaySleeps(sleepsAndWakes.ToArray(), 1);
                            stat = new WakeBetween1And2DayDurationStats(wake1To2Day, date);
                            break;
                        case ShortReviewStatsTypeEnum.WakeBetween2And3DayDuration:
                            var wake2To3Day = NewStatsCalculator.GetWakeBetweenDaySleeps(sleepsAndWakes.ToArray(), 2);
                            stat = new WakeBetween2And3DayDurationStats(wake2To3Day, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepFirstDuration:
                            // Day sleeps are picked by zero-based index, with First through Fifth
                            // mapping to 0 through 4. The enum value is also handed to the shared
                            // DaySleepDurationGenericStats, so one class can report which slot it
                            // holds.
                            var day1SleepDuration =
                                NewStatsCalculator.GetDaySleepByIndexDuration(sleepsAndWakes, 0);
                            stat = new DaySleepDurationGenericStats(ShortReviewStatsTypeEnum.DaySleepFirstDuration,
                                day1SleepDuration, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepSecondDuration:
                            var day2SleepDuration =
                                NewStatsCalculator.GetDaySleepByIndexDuration(sleepsAndWakes, 1);
                            stat = new DaySleepDurationGenericStats(ShortReviewStatsTypeEnum.DaySleepSecondDuration,
                                day2SleepDuration, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepThirdDuration:
                            var day3SleepDuration =
                                NewStatsCalculator.GetDaySleepByIndexDuration(sleepsAndWakes, 2);
                            stat = new DaySleepDurationGenericStats(ShortReviewStatsTypeEnum.DaySleepThirdDuration,
                                day3SleepDuration, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepFourthDuration:
                            var day4SleepDuration =
                                NewStatsCalculator.GetDaySleepByIndexDuration(sleepsAndWakes, 3);
                            stat = new DaySleepDurationGenericStats(ShortReviewStatsTypeEnum.DaySleepFourthDuration,
                                day4SleepDuration, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepFifthDuration:
                            var day5SleepDuration =
                                NewStatsCalculator.GetDaySleepByIndexDuration(sleepsAndWakes, 4);
                            stat = new DaySleepDurationGenericStats(ShortReviewStatsTypeEnum.DaySleepFifthDuration,
                                day5SleepDuration, date);
                            break;
                        case ShortReviewStatsTypeEnum.NightSleepFirstDuration:
                            // Night sleeps use the same zero-based indexing, but only slots 0 and
                            // 1 have types in this switch.
                            var night1SleepDuration =
                                NewStatsCalculator.GetNightSleepByIndexDuration(sleepsAndWakes, 0);
                            stat = new NightSleepDurationGenericStats(ShortReviewStatsTypeEnum.NightSleepFirstDuration,
                                night1SleepDuration, date);
                            break;
                        case ShortReviewStatsTypeEnum.NightSleepSecondDuration:
                            var night2SleepDuration =
                                NewStatsCalculator.GetNightSleepByIndexDuration(sleepsAndWakes, 1);
                            stat = new NightSleepDurationGenericStats(ShortReviewStatsTypeEnum.NightSleepSecondDuration,
                                night2SleepDuration, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepFirstStart:
                            // Start times use the same 0 to 4 mapping as the day durations,
                            // through GetDaySleepByIndexStart and DaySleepStartGenericStats.
                            var day1SleepStart =
                                NewStatsCalculator.GetDaySleepByIndexStart(sleepsAndWakes, 0);
                            stat = new DaySleepStartGenericStats(ShortReviewStatsTypeEnum.DaySleepFirstStart,
                                day1SleepStart, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepSecondStart:
                            var day2SleepStart =
                                NewStatsCalculator.GetDaySleepByIndexStart(sleepsAndWakes, 1);
                            stat = new DaySleepStartGenericStats(ShortReviewStatsTypeEnum.DaySleepSecondStart,
                                day2SleepStart, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepThirdStart:
                            var day3SleepStart =
                                NewStatsCalculator.GetDaySleepByIndexStart(sleepsAndWakes, 2);
                            stat = new DaySleepStartGenericStats(ShortReviewStatsTypeEnum.DaySleepThirdStart,
                                day3SleepStart, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepFourthStart:
                            var day4SleepStart =
                                NewStatsCalculator.GetDaySleepByIndexStart(sleepsAndWakes, 3);
                            stat = new DaySleepStartGenericStats(ShortReviewStatsTypeEnum.DaySleepFourthStart,
                                day4SleepStart, date);
                            break;
                        case ShortReviewStatsTypeEnum.DaySleepFifthStart:
                            var day5SleepStart =
                                NewStatsCalculator.GetDaySleepByIndexStart(sleepsAndWakes, 4);
                            stat = new DaySleepStartGenericStats(ShortReviewStatsTypeEnum.DaySleepFifthStart,
                                day5SleepStart, date);
                            break;
                        // Any type without a case, including a value cast from an integer outside
                        // the enum, ends here with stat null. It is then left out of the result
                        // and raises no error.
                        default:
                            stat = null;
                            break;
                    }
                }

                // This check is the only filter, so the result keeps the order of statTypes with
                // unhandled types removed.
                if (stat != null)
                {
                    stats.Add(stat);
                }
            }

            // The list built for this call is returned itself, typed as IReadOnlyCollection, so
            // each call hands back a new collection.
            return stats;
        }
    }
}
