/*
 * Maps sleep norms between database and DTO form: a MonthMin to MonthMax range, minimum and
 * maximum night and day sleep durations and counts, wake durations overall, by day and by night,
 * and an enabled flag.
 */
using BabySleepTracker.Models.Db.Norms;
using BabySleepTracker.Models.Dto.Norms;

namespace BabySleepTracker.Infrastructure.Data.Converters.Norms;

public static class SleepNormConverter
{
    public static SleepNormDto ToDto(this SleepNormDb db)
    {
        // Each duration is copied without conversion: a DB value of 600 becomes 600 in the
        // matching Minutes-suffixed DTO property, so both sides hold the same number whatever its
        // unit.
        return new SleepNormDto
        {
            DbId = db.DbId,
            SyncId = db.SyncId,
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
    }
    
    /// <summary>
    /// Pairs each Minutes-suffixed DTO property back to the same unsuffixed column that ToDto
    /// reads.
    /// </summary>
    public static SleepNormDb ToDb(this SleepNormDto dto)
    {
        // No range checks are made, so a Min above its Max, or MonthMin above MonthMax, is stored
        // as given; DbId goes into Id, whereas ToDto reads DbId.
        return new SleepNormDb
        {
            Id = dto.DbId,
            SyncId = dto.SyncId,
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
    }
}
