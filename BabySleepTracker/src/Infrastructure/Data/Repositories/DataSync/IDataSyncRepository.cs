/*
 * Data sync records use the newer repository base, which adds a call that returns every stored key
 * as a string.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Dto.DataSync;

namespace BabySleepTracker.Infrastructure.Data.Repositories.DataSync
{
    public interface IDataSyncRepository : ISqliteRepositoryBase<DataSyncDb, DataSyncDto>
    {
        IReadOnlyList<string> GetKeys();
    }
}
