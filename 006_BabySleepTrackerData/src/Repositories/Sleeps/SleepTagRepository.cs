/*
 * Repository for sleep tags that adds only the mapping to the shared SQLite base:
 * SleepTagConverter turns stored SleepTagDb rows into SleepTagDto objects and back for the base
 * class operations.
 */
using BabySleepTracker.Data.Infrastructure.Converters.Sleep;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Sleeps
{
    public sealed class SleepTagRepository : SqliteRepositoryBaseOld<SleepTagDb, SleepTagDto>, ISleepTagRepository
    {
        public SleepTagRepository(DbContextBase dbContext) : base(dbContext)
        {
        }

        public override SleepTagDto ToDto(SleepTagDb db)
        {
            return SleepTagConverter.ToDto(db);
        }

        public override SleepTagDb ToDb(SleepTagDto dto)
        {
            return SleepTagConverter.ToDb(dto);
        }
    }
}
