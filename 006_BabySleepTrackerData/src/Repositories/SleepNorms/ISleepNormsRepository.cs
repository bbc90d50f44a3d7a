/*
 * Sleep norm storage contract that picks one norm using a date together with the child's birth
 * date.
 */
using System;
using BabySleepTracker.Data.Models.Db.Norms;
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.SleepNorms
{
    public interface ISleepNormsRepository : ISqliteRepositoryBaseOld<SleepNormDb, SleepNormDto>
    {
        SleepNormDto GetNormForDate(DateTime date, DateTime childBirthDay);
    }
}
