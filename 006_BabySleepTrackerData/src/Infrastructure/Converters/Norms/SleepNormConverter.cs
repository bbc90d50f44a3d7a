/*
 * Copies the sleep norms for an age range, from MonthMin to MonthMax months, between the stored
 * row and the in-app object. The ranges cover night sleep, day sleep and wake time, each as a
 * duration minimum and maximum, and for night and day sleep also as a count minimum and maximum,
 * plus an enabled flag. The durations are plain minute counts in both forms, so no unit conversion
 * happens.
 */
using BabySleepTracker.Data.Models.Db.Norms;
using BabySleepTracker.Data.Models.Dto.Norms;


namespace BabySleepTracker.Data.Infrastructure.Converters.Norms
{
    public static class SleepNormConverter
    {
        /// <summary>
        /// Each stored duration field maps to the object field of the same name with a Minutes
        /// suffix. For example, a stored NightSleepDurationMin of 600 becomes
        /// NightSleepDurationMinMinutes of 600, meaning ten hours.
        /// </summary>
        public static SleepNormDto ToDto(this SleepNormDb db)
        {
            var dto = new SleepNormDto
            {
                DbId = db.DbId,
                MonthMin = db.MonthMin,
                MonthMax = db.MonthMax,
                NightSleepDurationMinMinutes = db.NightSleepDurationMin,
                NightSleepDurationMaxMinutes = db.NightSleepDurationMax,
                NightSleepCountMin = db.NightSleepCountMin,
                NightSleepCountMax = db.NightSleepCountMax,
                DaySleepDurationMinMinutes = db.DaySleepDurationMin,
                DaySleepDurationMaxMinutes = db.DaySleepDurationMax,
                DaySleepCountMin = db.DaySleepCountMin,
                DaySleepCountMax = db.DaySleepCountMax,
                WakeDurationMinMinutes = db.WakeDurationMin,
                WakeDurationMaxMinutes = db.WakeDurationMax,
                DayWakeDurationMinMinutes = db.DayWakeDurationMin,
                DayWakeDurationMaxMinutes = db.DayWakeDurationMax,
                NightWakeDurationMinMinutes = db.NightWakeDurationMin,
                NightWakeDurationMaxMinutes = db.NightWakeDurationMax,
                IsEnabled = db.IsEnabled
            };
            return dto;
        }

        /// <summary>
        /// The reverse mapping drops the Minutes suffix and puts DbId into the row's Id. The counts
        /// and MonthMin and MonthMax pass unchanged.
        /// </summary>
        public static SleepNormDb ToDb(this SleepNormDto dto)
        {
            var db = new SleepNormDb
            {
                Id = dto.DbId,
                MonthMin = dto.MonthMin,
                MonthMax = dto.MonthMax,
                NightSleepDurationMin = dto.NightSleepDurationMinMinutes,
                NightSleepDurationMax = dto.NightSleepDurationMaxMinutes,
                NightSleepCountMin = dto.NightSleepCountMin,
                NightSleepCountMax = dto.NightSleepCountMax,
                DaySleepDurationMin = dto.DaySleepDurationMinMinutes,
                DaySleepDurationMax = dto.DaySleepDurationMaxMinutes,
                DaySleepCountMin = dto.DaySleepCountMin,
                DaySleepCountMax = dto.DaySleepCountMax,
                WakeDurationMin = dto.WakeDurationMinMinutes,
                WakeDurationMax = dto.WakeDurationMaxMinutes,
                DayWakeDurationMin = dto.DayWakeDurationMinMinutes,
                DayWakeDurationMax = dto.DayWakeDurationMaxMinutes,
                NightWakeDurationMin = dto.NightWakeDurationMinMinutes,
                NightWakeDurationMax = dto.NightWakeDurationMaxMinutes,
                IsEnabled = dto.IsEnabled
            };
            return db;
        }
    }
}
