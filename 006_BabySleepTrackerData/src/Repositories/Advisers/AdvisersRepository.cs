/*
 * SQLite repository for adviser entries. All storage and query operations come from
 * SqliteRepositoryBase, and this class supplies only the two conversions, passing both directions
 * to AdviserConverter.
 */
using BabySleepTracker.Data.Infrastructure.Converters.Adviser;
using BabySleepTracker.Data.Models.Db.Adviser;
using BabySleepTracker.Data.Models.Dto.Adviser;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Advisers
{
	public sealed class AdvisersRepository : SqliteRepositoryBase<AdviserDb, AdviserDto>, IAdvisersRepository
	{
		public AdvisersRepository(DbContextBase dbContext) : base(dbContext)
		{
		}

		public override AdviserDto ToDto(AdviserDb db) => AdviserConverter.ToDto(db);
		public override AdviserDb ToDb(AdviserDto dto) => AdviserConverter.ToDb(dto);
	}
}
