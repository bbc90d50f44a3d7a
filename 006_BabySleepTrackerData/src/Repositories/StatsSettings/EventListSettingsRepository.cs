/*
 * Keeps list settings keyed by an event category and a stat type. Callers can read, toggle and
 * list the favourite and enabled flags. Favourite calls find the one matching entry with Find.
 * When it exists, they set IsInFavorites and write it back through AddOrUpdate. When it is
 * missing, nothing happens. GetAll reads the table directly and converts the rows itself.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Converters.StatsSettings;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.StatsSettings;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.StatsSettings
{
	/// <inheritdoc cref="IEventListSettingsRepository" />
	public sealed class EventListSettingsRepository : SqliteRepositoryBaseOld<EventListSettingsDb, EventListSettingsDto>,
		IEventListSettingsRepository
	{
		/// <inheritdoc />
		public IReadOnlyList<EventListSettingsDto> GetFavorites() => All(x => x.IsInFavorites);

		/// <inheritdoc />
		public bool IsInFavorites(int eventCategory, int statType)
		{
			bool result = false;
			// An unknown category and type pair reports false rather than failing.
			EventListSettingsDto entity = Find(x => x.EventCategoryId == eventCategory && x.Type == statType);
			if (entity != null)
			{
				result = entity.IsInFavorites;
			}

			return result;
		}

		/// <inheritdoc />
		public void AddToFavorites(int eventCategory, int statType)
		{
			// Only an existing entry is changed; no new settings row is ever created here.
			EventListSettingsDto entity = Find(x => x.EventCategoryId == eventCategory && x.Type == statType);
			if (entity != null)
			{
				entity.IsInFavorites = true;
				AddOrUpdate(entity);
			}
		}

		/// <inheritdoc />
		public void RemoveFromFavorites(int eventCategory, int statType)
		{
			EventListSettingsDto entity = Find(x => x.EventCategoryId == eventCategory && x.Type == statType);
			if (entity != null)
			{
				entity.IsInFavorites = false;
				AddOrUpdate(entity);
			}
		}

		/// <inheritdoc />
		public IReadOnlyList<EventListSettingsDto> GetAll(bool? isEnabled = null)
		{
			// A null isEnabled keeps every row, while true or false keeps only the rows with that
			// flag.
			var table = Table();

			// ReSharper disable once SimplifyConditionalTernaryExpression
			var all = isEnabled.HasValue ? table.Where(x => x.IsEnabled == isEnabled.Value) : table;

			// Rows are sorted by ascending Order before conversion, and the result is fixed into
			// an array.
			return all.OrderBy(x => x.Order)
					  .Select(x => EventListSettingsConverter.ToDto(x))
					  .ToArray();
		}

		/// <inheritdoc />
		public EventListSettingsRepository(DbContextBase dbContext) : base(dbContext)
		{}

		/// <inheritdoc />
		public override EventListSettingsDto ToDto(EventListSettingsDb db) =>
			EventListSettingsConverter.ToDto(db);

		/// <inheritdoc />
		public override EventListSettingsDb ToDb(EventListSettingsDto dto) =>
			EventListSettingsConverter.ToDb(dto);
	}
}
