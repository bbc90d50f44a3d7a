/*
 * Stores sleep places through the shared repository base and converts between database and DTO
 * forms with SleepPlaceConverter. Its extra AddOrUpdate overload can shift the Order of every
 * existing place up by one before adding a new place.
 */
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Converters.Sleep;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Sleeps
{
	/// <inheritdoc cref="ISleepPlaceRepository" />
	public sealed class SleepPlaceRepository : SqliteRepositoryBaseOld<SleepPlaceDb, SleepPlaceDto>, ISleepPlaceRepository
	{
		/// <inheritdoc />
		public void AddOrUpdate(SleepPlaceDto dto, bool withOrdering)
		{
			// A null result means dto is not stored yet. Only then are existing places renumbered,
			// so updating a stored place leaves the others' Order alone.
			var current = Find(dto.DbId);
			if (current == null)
			{
				var all = All();
				if (withOrdering)
				{
					// Each existing Order goes up by one, so 0, 1, 2 become 1, 2, 3. This frees
					// the old lowest value for the new place.
					foreach (SleepPlaceDto sleepPlace in all.OrderBy(x => x.Order))
					{
						++sleepPlace.Order;
						AddOrUpdate(sleepPlace);
					}
				}
			}

			// Runs for both new and stored places, after any renumbering.
			AddOrUpdate(dto);
		}

		/// <inheritdoc />
		public SleepPlaceRepository(DbContextBase dbContext) : base(dbContext)
		{}

		/// <inheritdoc />
		public override SleepPlaceDto ToDto(SleepPlaceDb db) =>
			SleepPlaceConverter.ToDto(db);

		/// <inheritdoc />
		public override SleepPlaceDb ToDb(SleepPlaceDto dto) =>
			SleepPlaceConverter.ToDb(dto);
	}
}
