/*
 * Turns a list of stats keys into computed statistics for one set of sleep and wake entries. The
 * list overload calls the single-key overload once per key, and that overload first keeps only
 * entries whose IsPresent is true, then maps the key through a switch to one extension call on the
 * filtered array and wraps the value in a stats object tagged with the key. Only the first eight
 * keys in the switch build a norm-aware object when a norm is given; the rest ignore it. Unknown
 * keys yield null and are dropped from the list.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.Sleeps;
using BabySleepTracker.Models.Common.Stats.Sleeps.WithNorm;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;

#nullable enable
namespace BabySleepTracker.Infrastructure.Factories
{
    public static class SleepStatsHelper
    {
        /// <summary>
        /// Results follow the order of statsTypes, a key repeated in the list gives a repeated
        /// entry, and the entries are filtered again for each key; for example
        /// ["ss_sleep_duration", "x", "ss_day_sleep_count"] returns two stats in that order.
        /// </summary>
        public static IReadOnlyCollection<IStats> CalculateStats(
            IEnumerable<string> statsTypes, 
            IReadOnlyList<ISleepOrWake> sleepsAndWakes, 
            SleepDayCalculationEnum calculationType,
            SleepNormDto? norm = null)
        {
            List<IStats> stats = new();

            foreach (var type in statsTypes)
            {
                var result = CalculateStats(type, sleepsAndWakes, calculationType, norm);
                
                // A null result means the key matched no case, so unknown keys are skipped instead
                // of adding null entries.
                if (result is not null)
                    stats.Add(result);
            }

            return stats;
        }

        /// <summary>
        /// Returns null for any key not listed in the switch; calculationType is passed on only for
        /// ss_night_start_time and ignored by every other key.
        /// </summary>
        public static IStats? CalculateStats(
            string statsType, 
            IReadOnlyList<ISleepOrWake> sleepsAndWakes, 
            SleepDayCalculationEnum calculationType,
            SleepNormDto? norm = null)
        {
            IStats? result;
            // Entries failing IsPresent are removed before any calculation, so every case below
            // works on the same filtered array, and ToArray materialises it once so repeated
            // enumeration by the extension calls does not rerun the filter.
            var validSleepsAndWakes = sleepsAndWakes.Where(x => x.IsPresent()).ToArray();

            // Keys are matched by exact, case-sensitive string comparison, so a misspelt or
            // differently cased key falls through to default and returns null.
            switch (statsType)
            {
                // The total key passes only the entry type to GetDuration, while the night and day
                // variants below add isNight true or false; the same three-way split is repeated
                // for IWake.
                case "ss_sleep_duration":
                    var totalSleep = validSleepsAndWakes.GetDuration(typeof(ISleep));

                    // With a norm the result is a type chosen per key, such as
                    // TotalSleepStatsWithNorm here, that receives the norm; without one every
                    // duration key falls back to the plain SleepDurationStats.
                    result = norm is null
                        ? new SleepDurationStats(statsType, totalSleep)
                        : new TotalSleepStatsWithNorm(statsType, totalSleep, norm);
                    break;
                
                case "ss_night_sleep_duration":
                    var totalSleepInNight = validSleepsAndWakes.GetDuration(typeof(ISleep), isNight: true);

                    result = norm is null
                        ? new SleepDurationStats(statsType, totalSleepInNight)
                        : new NightSleepStatsWithNorm(statsType, totalSleepInNight, norm);
                    break;
                
                case "ss_day_sleep_duration":
                    var totalSleepInDay = validSleepsAndWakes.GetDuration(typeof(ISleep), isNight: false);

                    result = norm is null
                        ? new SleepDurationStats(statsType, totalSleepInDay)
                        : new DaySleepStatsWithNorm(statsType, totalSleepInDay, norm);
                    break;
                
                // The wake keys mirror the sleep keys above but pass typeof(IWake), and each has
                // its own norm-aware type.
                case "ss_wake_duration":
                    var totalWake = validSleepsAndWakes.GetDuration(typeof(IWake));

                    result = norm is null
                        ? new SleepDurationStats(statsType, totalWake)
                        : new TotalWakeDurationStatsWithNorm(statsType, totalWake, norm);
                    break;
                
                case "ss_night_wake_duration":
                    var totalWakeDayInNight = validSleepsAndWakes.GetDuration(typeof(IWake), isNight: true);

                    result = norm is null
                        ? new SleepDurationStats(statsType, totalWakeDayInNight)
                        : new NightWakeStatsWithNorm(statsType, totalWakeDayInNight, norm);
                    break;
                
                case "ss_day_wake_duration":
                    var totalWakeDayInNDay = validSleepsAndWakes.GetDuration(typeof(IWake), isNight: false);

                    result = norm is null
                        ? new SleepDurationStats(statsType, totalWakeDayInNDay)
                        : new DayWakeDurationStatsWithNorm(statsType, totalWakeDayInNDay, norm);
                    break;

                // The count keys pass the flag positionally, false for the day count here and true
                // for the night count below, the same true-for-night, false-for-day pattern the
                // duration keys pass as isNight.
                case "ss_day_sleep_count":
                    var daySleepCounter = validSleepsAndWakes.GetCount(typeof(ISleep), false);
                    
                    // Counts are wrapped in SleepCountStats or a count-specific norm type rather
                    // than a duration type.
                    result = norm is null
                        ? new SleepCountStats(statsType, daySleepCounter)
                        : new DaySleepCountStatsWithNorm(statsType, daySleepCounter, norm);
                    break;
                
                case "ss_night_sleep_count":
                    var nightSleepCounter = validSleepsAndWakes.GetCount(typeof(ISleep), true);
                    
                    result = norm is null
                        ? new SleepCountStats(statsType, nightSleepCounter)
                        : new NightSleepCountStatsWithNorm(statsType, nightSleepCounter, norm);
                    break;
                
                // GetDuration is called with no entry type or isNight argument here, and this key
                // never uses the norm even when one is given.
                case "ss_sleep_and_wake_duration":
                    var totalSleepAndWake = validSleepsAndWakes.GetDuration();
                    result = new SleepDurationStats(statsType, totalSleepAndWake);
                    break;
                
                // The four average keys pass an entry type and a positional flag, true for the
                // night keys and false for the day keys, and produce a plain SleepDurationStats
                // whether or not a norm is given.
                case "ss_average_night_sleep_duration":
                    var averageNightSleep = validSleepsAndWakes.GetAverageDuration(typeof(ISleep), true);
                    result = new SleepDurationStats(statsType, averageNightSleep);
                    break;
                
                case "ss_average_day_sleep_duration":
                    var averageDaySleep = validSleepsAndWakes.GetAverageDuration(typeof(ISleep), false);
                    result = new SleepDurationStats(statsType, averageDaySleep);
                    break;
                
                case "ss_average_night_wake_duration":
                    var averageNightWake = validSleepsAndWakes.GetAverageDuration(typeof(IWake), true);
                    result = new SleepDurationStats(statsType, averageNightWake);
                    break;
                
                case "ss_average_day_wake_duration":
                    var averageDayWake = validSleepsAndWakes.GetAverageDuration(typeof(IWake), false);
                    result = new SleepDurationStats(statsType, averageDayWake);
                    break;
                
                // These three single-wake keys call dedicated methods; the first-day wake uses
                // GetWakeBetweenDaySleeps with index 0, and the numbered day wake keys below start
                // from 1.
                case "ss_wake_last_day_duration":
                    var lastDayWake = validSleepsAndWakes.GetLastDayWake();
                    result = new SleepDurationStats(statsType, lastDayWake);
                    break;
                
                case "ss_wake_first_day_duration":
                    var awakeningMomentWake = validSleepsAndWakes.GetWakeBetweenDaySleeps(0);
                    result = new SleepDurationStats(statsType, awakeningMomentWake);
                    break;
                
                case "ss_wake_last_night_duration":
                    var lastNightWake = validSleepsAndWakes.GetLastNightWake();
                    result = new SleepDurationStats(statsType, lastNightWake);
                    break;
                
                // Time-of-day keys produce SleepTimeStats instead of a duration type.
                case "ss_day_start_time":
                    var awakeningTime = validSleepsAndWakes.GetAwakeningTime();
                    result = new SleepTimeStats(statsType, awakeningTime);
                    break;
                
                // Only this key depends on calculationType, which is handed to
                // GetNightSleepBeginTime unchanged.
                case "ss_night_start_time":
                    var nightSleepBeginTime = validSleepsAndWakes.GetNightSleepBeginTime(calculationType);
                    result = new SleepTimeStats(statsType, nightSleepBeginTime);
                    break;
                
                // The day wake keys pass the lower key number as the index:
                // ss_wake_between_2_3_day_duration passes 2 and ss_wake_between_5_6_day_duration
                // passes 5.
                case "ss_wake_between_1_2_day_duration":
                    var wakeBetween1And2Day = validSleepsAndWakes.GetWakeBetweenDaySleeps(1);
                    result = new SleepDurationStats(statsType, wakeBetween1And2Day);
                    break;
                
                case "ss_wake_between_2_3_day_duration":
                    var wakeBetween2And3Day = validSleepsAndWakes.GetWakeBetweenDaySleeps(2);
                    result = new SleepDurationStats(statsType, wakeBetween2And3Day);
                    break;
                
                case "ss_wake_between_3_4_day_duration":
                    var wakeBetween3And4Day = validSleepsAndWakes.GetWakeBetweenDaySleeps(3);
                    result = new SleepDurationStats(statsType, wakeBetween3And4Day);
                    break;
                
                case "ss_wake_between_4_5_day_duration":
                    var wakeBetween4And5Day = validSleepsAndWakes.GetWakeBetweenDaySleeps(4);
                    result = new SleepDurationStats(statsType, wakeBetween4And5Day);
                    break;
                
                case "ss_wake_between_5_6_day_duration":
                    var wakeBetween5And6Day = validSleepsAndWakes.GetWakeBetweenDaySleeps(5);
                    result = new SleepDurationStats(statsType, wakeBetween5And6Day);
                    break;

                // The night wake keys pass one less than the lower key number, unlike the day
                // keys: ss_wake_between_1_2_night_duration passes 0 and
                // ss_wake_between_5_6_night_duration passes 4.
                case "ss_wake_between_1_2_night_duration":
                    var wakeBetween1And2Night = validSleepsAndWakes.GetWakeBetweenNightSleeps(0);
                    result = new SleepDurationStats(statsType, wakeBetween1And2Night);
                    break;
                
                case "ss_wake_between_2_3_night_duration":
                    var wakeBetween2And3Night = validSleepsAndWakes.GetWakeBetweenNightSleeps(1);
                    result = new SleepDurationStats(statsType, wakeBetween2And3Night);
                    break;
                
                case "ss_wake_between_3_4_night_duration":
                    var wakeBetween3And4Night = validSleepsAndWakes.GetWakeBetweenNightSleeps(2);
                    result = new SleepDurationStats(statsType, wakeBetween3And4Night);
                    break;
                
                case "ss_wake_between_4_5_night_duration":
                    var wakeBetween4And5Night = validSleepsAndWakes.GetWakeBetweenNightSleeps(3);
                    result = new SleepDurationStats(statsType, wakeBetween4And5Night);
                    break;
                
                case "ss_wake_between_5_6_night_duration":
                    var wakeBetween5And6Night = validSleepsAndWakes.GetWakeBetweenNightSleeps(4);
                    result = new SleepDurationStats(statsType, wakeBetween5And6Night);
                    break;
                
                // The numbered day sleep keys pass the key number minus one, so
                // ss_day_sleep_1_duration asks for index 0 and ss_day_sleep_6_duration for index
                // 5; there are no keys beyond 6.
                case "ss_day_sleep_1_duration":
                    var sleepDay1Duration = validSleepsAndWakes.GetDaySleepDuration(0);
                    result = new SleepDurationStats(statsType, sleepDay1Duration);
                    break;
                
                case "ss_day_sleep_2_duration":
                    var sleepDay2Duration = validSleepsAndWakes.GetDaySleepDuration(1);
                    result = new SleepDurationStats(statsType, sleepDay2Duration);
                    break;
                
                case "ss_day_sleep_3_duration":
                    var sleepDay3Duration = validSleepsAndWakes.GetDaySleepDuration(2);
                    result = new SleepDurationStats(statsType, sleepDay3Duration);
                    break;
                
                case "ss_day_sleep_4_duration":
                    var sleepDay4Duration = validSleepsAndWakes.GetDaySleepDuration(3);
                    result = new SleepDurationStats(statsType, sleepDay4Duration);
                    break;
                
                case "ss_day_sleep_5_duration":
                    var sleepDay5Duration = validSleepsAndWakes.GetDaySleepDuration(4);
                    result = new SleepDurationStats(statsType, sleepDay5Duration);
                    break;
                
                case "ss_day_sleep_6_duration":
                    var sleepDay6Duration = validSleepsAndWakes.GetDaySleepDuration(5);
                    result = new SleepDurationStats(statsType, sleepDay6Duration);
                    break;
                
                // Night sleeps use the same numbering: ss_night_sleep_3_duration passes 2 to
                // GetNightSleepDuration.
                case "ss_night_sleep_1_duration":
                    var sleepNight1Duration = validSleepsAndWakes.GetNightSleepDuration(0);
                    result = new SleepDurationStats(statsType, sleepNight1Duration);
                    break;
                
                case "ss_night_sleep_2_duration":
                    var sleepNight2Duration = validSleepsAndWakes.GetNightSleepDuration(1);
                    result = new SleepDurationStats(statsType, sleepNight2Duration);
                    break;
                
                case "ss_night_sleep_3_duration":
                    var sleepNight3Duration = validSleepsAndWakes.GetNightSleepDuration(2);
                    result = new SleepDurationStats(statsType, sleepNight3Duration);
                    break;
                
                case "ss_night_sleep_4_duration":
                    var sleepNight4Duration = validSleepsAndWakes.GetNightSleepDuration(3);
                    result = new SleepDurationStats(statsType, sleepNight4Duration);
                    break;
                
                case "ss_night_sleep_5_duration":
                    var sleepNight5Duration = validSleepsAndWakes.GetNightSleepDuration(4);
                    result = new SleepDurationStats(statsType, sleepNight5Duration);
                    break;
                
                case "ss_night_sleep_6_duration":
                    var sleepNight6Duration = validSleepsAndWakes.GetNightSleepDuration(5);
                    result = new SleepDurationStats(statsType, sleepNight6Duration);
                    break;
                
                // Start-time keys use the same key-minus-one indexing and wrap results in
                // SleepTimeStats; for example ss_day_sleep_4_start_time passes 3 to
                // GetDaySleepStart.
                case "ss_day_sleep_1_start_time":
                    var sleepDay1StartTime = validSleepsAndWakes.GetDaySleepStart(0);
                    result = new SleepTimeStats(statsType, sleepDay1StartTime);
                    break;
                
                case "ss_day_sleep_2_start_time":
                    var sleepDay2StartTime = validSleepsAndWakes.GetDaySleepStart(1);
                    result = new SleepTimeStats(statsType, sleepDay2StartTime);
                    break;
                
                case "ss_day_sleep_3_start_time":
                    var sleepDay3StartTime = validSleepsAndWakes.GetDaySleepStart(2);
                    result = new SleepTimeStats(statsType, sleepDay3StartTime);
                    break;
                
                case "ss_day_sleep_4_start_time":
                    var sleepDay4StartTime = validSleepsAndWakes.GetDaySleepStart(3);
                    result = new SleepTimeStats(statsType, sleepDay4StartTime);
                    break;
                
                case "ss_day_sleep_5_start_time":
                    var sleepDay5StartTime = validSleepsAndWakes.GetDaySleepStart(4);
                    result = new SleepTimeStats(statsType, sleepDay5StartTime);
                    break;
                
                case "ss_day_sleep_6_start_time":
                    var sleepDay6StartTime = validSleepsAndWakes.GetDaySleepStart(5);
                    result = new SleepTimeStats(statsType, sleepDay6StartTime);
                    break;
                // Night start keys mirror the day ones through GetNightSleepStart, from index 0
                // for key 1 up to index 5 for key 6.
                case "ss_night_sleep_1_start_time":
                    var sleepNight1StartTime = validSleepsAndWakes.GetNightSleepStart(0);
                    result = new SleepTimeStats(statsType, sleepNight1StartTime);
                    break;
                
                case "ss_night_sleep_2_start_time":
                    var sleepNight2StartTime = validSleepsAndWakes.GetNightSleepStart(1);
                    result = new SleepTimeStats(statsType, sleepNight2StartTime);
                    break;
                
                case "ss_night_sleep_3_start_time":
                    var sleepNight3StartTime = validSleepsAndWakes.GetNightSleepStart(2);
                    result = new SleepTimeStats(statsType, sleepNight3StartTime);
                    break;
                
                case "ss_night_sleep_4_start_time":
                    var sleepNight4StartTime = validSleepsAndWakes.GetNightSleepStart(3);
                    result = new SleepTimeStats(statsType, sleepNight4StartTime);
                    break;
                
                case "ss_night_sleep_5_start_time":
                    var sleepNight5StartTime = validSleepsAndWakes.GetNightSleepStart(4);
                    result = new SleepTimeStats(statsType, sleepNight5StartTime);
                    break;
                
                case "ss_night_sleep_6_start_time":
                    var sleepNight6StartTime = validSleepsAndWakes.GetNightSleepStart(5);
                    result = new SleepTimeStats(statsType, sleepNight6StartTime);
                    break;
              
                // Any other key, including a null string, lands here, and the list overload then
                // drops the null result.
                default:
                    result = null;
                    break;
            }

            return result;
        }
    }
}
