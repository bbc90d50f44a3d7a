/*
 * Keeps short-review settings keyed by an integer type and manages their favourite flag.
 * GetAllFavorites filters through the base All. The favourite check and toggles look up the entry
 * for a type with Find, then read or change IsInFavorites and save the DTO with AddOrUpdate.
 */
using System.Collections.Generic;
using BabySleepTracker.Data.Infrastructure.Converters.StatsSettings;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.StatsSettings
{
	/// <inheritdoc cref="IShortReviewSettingsRepository" />
	public sealed class
		ShortReviewSettingsRepository : SqliteRepositoryBaseOld<ShortReviewSettingsDb, ShortReviewSettingsDto>,
										IShortReviewSettingsRepository
	{
		/// <inheritdoc />
		public IReadOnlyCollection<ShortReviewSettingsDto> GetAllFavorites() => All(x => x.IsInFavorites);

		/// <inheritdoc />
		public bool IsInFavorites(int type)
		{
			bool result = false;
			// If no entry exists for the type, the answer is false.
			ShortReviewSettingsDto entity = Find(x => x.Type == type);
			if (entity != null)
			{
				result = entity.IsInFavorites;
			}

			return result;
		}

		/// <inheritdoc />
		public void AddToFavorites(int type)
		{
			// A type with no stored entry is left as is, and no row is added.
			ShortReviewSettingsDto entity = Find(x => x.Type == type);
			if (entity != null)
			{
				entity.IsInFavorites = true;
				AddOrUpdate(entity);
			}
		}

		/// <inheritdoc />
		public void RemoveFromFavorites(int type)
		{
			// Removing mirrors adding: only the flag changes, and an unknown type does nothing.
			ShortReviewSettingsDto entity = Find(x => x.Type == type);
			if (entity != null)
			{
				entity.IsInFavorites = false;
				AddOrUpdate(entity);
			}
		}

		/// <inheritdoc />
		public ShortReviewSettingsRepository(DbContextBase dbContext) : base(dbContext)
		{}

		/// <inheritdoc />
		public override ShortReviewSettingsDto ToDto(ShortReviewSettingsDb db) =>
			ShortReviewSettingsConverter.ToDto(db);

		/// <inheritdoc />
		public override ShortReviewSettingsDb ToDb(ShortReviewSettingsDto dto) =>
			ShortReviewSettingsConverter.ToDb(dto);
	}
}
