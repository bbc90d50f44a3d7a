/*
 * Reads and writes sync-key rows in SQLite, converting between rows and DTOs with
 * DataSyncConverter. GetKeys returns the Key value of every row, unfiltered and unordered.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Converters.DataSync;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Dto.DataSync;

namespace BabySleepTracker.Infrastructure.Data.Repositories.DataSync
{
    public sealed class DataSyncRepository : SqliteRepositoryBase<DataSyncDb, DataSyncDto>, IDataSyncRepository
    {
        /// <summary>
        /// An empty table gives an empty array. Duplicate keys in the rows appear as duplicates in
        /// the array.
        /// </summary>
        public IReadOnlyList<string> GetKeys()
        {
            return Table().Select(x => x.Key)
                          .ToArray();
        }

        public DataSyncRepository(DbContextBase dbContext) : base(dbContext) { }

        public override DataSyncDto ToDto(DataSyncDb db) => DataSyncConverter.ToDto(db);

        public override DataSyncDb ToDb(DataSyncDto dto) => DataSyncConverter.ToDb(dto);
    }
}
