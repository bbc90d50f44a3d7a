/*
 * Extension methods that map an age-range sleep norm between the SleepNormDb entity and the
 * NormApi model. The month range, the IsEnabled flag and each min/max bound for sleep durations,
 * sleep counts and wake durations are copied across. The only non-trivial step is the day-sleep
 * duration pair, which the entity holds as double? and the API as int?.
 */
using BabySleepTracker.Models.Api.Norms;
using BabySleepTracker.Models.Db.Norms;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class NormsConverter
    {
        public static NormApi ToApi(this SleepNormDb db)
        {
            return new NormApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                MonthMin = db.MonthMin,
                MonthMax = db.MonthMax,
                NightSleepDurationMin = db.NightSleepDurationMin,
                NightSleepDurationMax = db.NightSleepDurationMax,
                DaySleepDurationMin = (int?) db.DaySleepDurationMin,
                DaySleepDurationMax = (int?) db.DaySleepDurationMax,
                NightSleepCountMin = db.NightSleepCountMin,
                NightSleepCountMax = db.NightSleepCountMax,
                DaySleepCountMin = db.DaySleepCountMin,
                DaySleepCountMax = db.DaySleepCountMax,
                WakeDurationMin = db.WakeDurationMin,
                WakeDurationMax = db.WakeDurationMax,
                DayWakeDurationMin = db.DayWakeDurationMin,
                DayWakeDurationMax = db.DayWakeDurationMax,
                NightWakeDurationMin = db.NightWakeDurationMin,
                NightWakeDurationMax = db.NightWakeDurationMax,
                IsEnabled = db.IsEnabled
            };
        }

        public static SleepNormDb ToDb(this NormApi api)
        {


            return new SleepNormDb
            {
                Id = api.DbId,
                SyncId = api.SyncId,
                MonthMin = api.MonthMin,
                MonthMax = api.MonthMax,
                NightSleepDurationMin = api.NightSleepDurationMin,
                NightSleepDurationMax = api.NightSleepDurationMax,
                DaySleepDurationMin = api.DaySleepDurationMin == null ? null : (double?) api.DaySleepDurationMin,
                DaySleepDurationMax = api.DaySleepDurationMax == null ? null : (double?) api.DaySleepDurationMax,
                NightSleepCountMin = api.NightSleepCountMin,
                NightSleepCountMax = api.NightSleepCountMax,
                DaySleepCountMin = api.DaySleepCountMin,
                DaySleepCountMax = api.DaySleepCountMax,
                WakeDurationMin = api.WakeDurationMin,
                WakeDurationMax = api.WakeDurationMax,
                DayWakeDurationMin = api.DayWakeDurationMin,
                DayWakeDurationMax = api.DayWakeDurationMax,
                NightWakeDurationMin = api.NightWakeDurationMin,
                NightWakeDurationMax = api.NightWakeDurationMax,
                IsEnabled = api.IsEnabled
            };
        }
    }

}
