/*
 * Sleep norm records use the older base, adding a lookup of the norm for an age given in whole
 * months.
 */
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.Norms;
using BabySleepTracker.Models.Dto.Norms;

namespace BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms
{
    public interface ISleepNormRepository : ISqliteRepositoryBaseOld<SleepNormDb, SleepNormDto>
    {
        SleepNormDto GetNorm(int ageInMonth);
    }
}
