/*
 * Maps an age-based sleep norm to the SleepNorms table: a month range with optional lower and
 * upper bounds for night sleep hours and count, day sleep hours and count, and wake time overall,
 * by day and by night. It also has a display flag that new rows start with switched on.
 */
using BabySleepTracker.Data.Models.Db.Base;

namespace BabySleepTracker.Data.Models.Db.Norms
{
    [SQLite.Table("SleepNorms")]
    public sealed class SleepNormDb : DbEntity_Old
    {
        public SleepNormDb()
        {
            IsEnabled = true;
        }

        /// <summary>
        /// MonthMin and MonthMax are plain ints with no check here that the minimum is below the
        /// maximum.
        /// </summary>
        public int MonthMin { get; set; }

        public int MonthMax { get; set; }

        // ночной сон (количество часов)

        public int? NightSleepDurationMin { get; set; }

        public int? NightSleepDurationMax { get; set; }

        // ночной сон (количество раз)

        public int? NightSleepCountMin { get; set; }

        public int? NightSleepCountMax { get; set; }

        // дневной сон (количество часов)

        public double? DaySleepDurationMin { get; set; }

        /// <summary>
        /// Day sleep duration is a double, unlike the other bounds, so it can hold fractional hours
        /// such as 1.5; a null bound leaves that limit unset.
        /// </summary>
        public double? DaySleepDurationMax { get; set; }

        // дневной сон (количество раз)

        public int? DaySleepCountMin { get; set; }

        public int? DaySleepCountMax { get; set; }

        // бодрствование (часов)

        public int? WakeDurationMin { get; set; }

        public int? WakeDurationMax { get; set; }

        // бодрствование (часов) - днем

        public int? DayWakeDurationMin { get; set; }

        public int? DayWakeDurationMax { get; set; }

        // бодрствование (часов) - ночь

        public int? NightWakeDurationMin { get; set; }

        public int? NightWakeDurationMax { get; set; }

        /// <summary>
        /// Признак отображения
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
