/*
 * Finds the sleep norm that matches a child's age on a given date, using the shared SQLite base
 * for storage and SleepNormConverter to map between stored rows and DTOs.
 */
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Converters.Norms;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Norms;
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Data.Repositories.Base;
using NodaTime;

namespace BabySleepTracker.Data.Repositories.SleepNorms
{
    public class SleepNormsRepository : SqliteRepositoryBaseOld<SleepNormDb, SleepNormDto>, ISleepNormsRepository
    {
        public SleepNormDto GetNormForDate(System.DateTime date, System.DateTime childBirthDay)
        {
            SleepNormDto result = null;
            // A birthday after date leaves the result null.
            if (childBirthDay <= date)
            {
                // Age counts whole months only. Among norms whose inclusive MonthMin to MonthMax
                // range contains it, the one with the highest MonthMin wins, e.g. age 5 with
                // ranges 0–6 and 4–8 picks 4–8; the result is null if none match.
                int ageInMonth = NodaTimeHelper.GetPeriod(childBirthDay, date, PeriodUnits.Months).Months;
                result = All(x => x.MonthMin <= ageInMonth && ageInMonth <= x.MonthMax).OrderByDescending(x => x.MonthMin)
                    .FirstOrDefault();
            }

            return result;
        }

        public SleepNormsRepository(DbContextBase dbContext) : base(dbContext)
        {
        }

        public override SleepNormDto ToDto(SleepNormDb db)
        {
            return SleepNormConverter.ToDto(db);
        }

        public override SleepNormDb ToDb(SleepNormDto dto)
        {
            return SleepNormConverter.ToDb(dto);
        }
    }
}
