/*
 * Stores sleep places through the SQLite base repository and keeps a process-wide, lazily built
 * lookup of all places keyed by SyncId. Every add, update and delete records the "places" key with
 * the sync and migration key helpers and drops that lookup. The next read of Cache then rebuilds
 * it, in ascending Order, through the repository resolved from the dependency container.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Converters.Sleep;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Sleeps
{
    public sealed class PlaceRepository : SqliteRepositoryBaseOld<SleepPlaceDb, SleepPlaceDto>, IPlaceRepository
    {
        /// <summary>
        /// Backing field shared by every instance of the repository; null means the lookup must be
        /// rebuilt on the next read of Cache.
        /// </summary>
        private static IReadOnlyDictionary<string, SleepPlaceDto> _places;

        public IReadOnlyList<SleepPlaceDto> GetOrdered() => All().OrderBy(x => x.Order).ToArray();

        /// <summary>
        /// The Any check keeps Max from running on an empty set, where it would throw; with no
        /// places the result is null rather than zero.
        /// </summary>
        public int? GetMaxOrder() => Any() ? (int?)All().Max(x => x.Order) : null;

        public PlaceRepository(DbContextBase dbContext) : base(dbContext)
        {
        }

        public override SleepPlaceDto ToDto(SleepPlaceDb db)
        {
            return SleepPlaceConverter.ToDto(db);
        }

        public override SleepPlaceDb ToDb(SleepPlaceDto dto)
        {
            return SleepPlaceConverter.ToDb(dto);
        }

        protected override void OnAdd(SleepPlaceDb dbItem)
        {
            SyncKeysHelper.AddKey("places");
            MigrationDataKeysHelper.AddKey("places");
            Cache = null;
            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(SleepPlaceDb dbItem)
        {
            SyncKeysHelper.AddKey("places");
            MigrationDataKeysHelper.AddKey("places");
            Cache = null;
            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("places");
            MigrationDataKeysHelper.AddKey("places");
            Cache = null;
            base.OnDelete();
        }

        public static IReadOnlyDictionary<string, SleepPlaceDto> Cache { get => _places ?? (_places = InitPlaces()); set => _places = value; }

        private static IReadOnlyDictionary<string, SleepPlaceDto> InitPlaces() =>
        DependencyContainer.Current.Resolve<IPlaceRepository>().GetOrdered().ToSafeDictionary(x => x.SyncId, y => y);
    }
}
