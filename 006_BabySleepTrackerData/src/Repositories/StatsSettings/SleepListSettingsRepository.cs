using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Converters.StatsSettings;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.StatsSettings
{
	/// <inheritdoc cref="ISleepListSettingsRepository" />
	public sealed class
		SleepListSettingsRepository : SqliteRepositoryBaseOld<SleepListSettingsDb, SleepListSettingsDto>,
									  ISleepListSettingsRepository
	{
		/// <inheritdoc />
		public IReadOnlyCollection<SleepListSettingsDto> GetOrdered() => All().OrderBy(x => x.Order).ToArray();

		/// <inheritdoc />
		public IReadOnlyCollection<SleepListSettingsDto> GetAllEnabled() =>
			All(x => x.IsEnabled).OrderBy(x => x.Order).ToArray();

		/// <inheritdoc />
		public IReadOnlyCollection<SleepListSettingsDto> GetAllDisabled() =>
			All(x => !x.IsEnabled).OrderBy(x => x.Order).ToArray();

		/// <inheritdoc />
		public SleepListSettingsRepository(DbContextBase dbContext) : base(dbContext)
		{}

		/// <inheritdoc />
		public override SleepListSettingsDto ToDto(SleepListSettingsDb db) =>
			SleepListSettingsConverter.ToDto(db);

		/// <inheritdoc />
		public override SleepListSettingsDb ToDb(SleepListSettingsDto dto) =>
			SleepListSettingsConverter.ToDb(dto);
	}
}
