/*
 * Stores the per-category event statistics settings and lets callers read them sorted by order or
 * by favorite flag. It also keeps a shared, lazily built lookup of the enabled settings. The
 * favorite methods find a row by category SyncId and stats type, change its flag and write it back
 * with AddOrUpdate. The add, update and delete hooks each mark "event_stats" for sync and
 * migration and clear the static Cache, so the next Cache read rebuilds it from the repository
 * resolved out of the dependency container.
 */
namespace BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings
{
    using System.Collections.Generic;
    using System.Linq;
    using Converters.StatsSettings;
    using Extensions;
    using Models.Db.StatsSettings;
    using Models.Dto.StatsSettings;
    using Base;
    using Helpers;

    public sealed class EventStatsRepository : SqliteRepositoryBaseOld<EventListSettingsDb, EventStatsDto>, IEventStatsRepository
    {
        /// <summary>
        /// Backing field for Cache. Because it is static, one lookup serves every instance, and
        /// null means it must be rebuilt.
        /// </summary>
        private static IReadOnlyDictionary<string, EventStatsDto> _eventStatsEnabled;

        public IReadOnlyList<EventStatsDto> GetFavorites()
        {
            var items = All(x => x.IsInFavorites);

            return items;
        }

        public bool IsInFavorites(string categoryId, string statsType)
        {
            var result = false;
            // When no row matches both this category and this type, false is returned.
            var item = Find(x => x.EventCategoryIdForSync == categoryId && x.TypeNew == statsType);
            if (item != null)
                result = item.InFavorites;

            return result;
        }

        public void AddToFavorites(string categoryId, string statsType)
        {
            // If no row matches, the call does nothing; it never creates a missing settings row.
            var item = Find(x => x.EventCategoryIdForSync == categoryId && x.TypeNew == statsType);
            if (item != null)
            {
                item.InFavorites = true;
                AddOrUpdate(item, true);
            }
        }

        public void RemoveFromFavorites(string categoryId, string statsType)
        {
            var item = Find(x => x.EventCategoryIdForSync == categoryId && x.TypeNew == statsType);
            if (item != null)
            {
                item.InFavorites = false;
                AddOrUpdate(item, true);
            }
        }

        /// <summary>
        /// Null returns every row, while true or false returns only rows with that IsEnabled value;
        /// the rows are sorted by Order ascending.
        /// </summary>
        public IReadOnlyList<EventStatsDto> GetOrdered(bool? isEnabled = null)
        {
            var query = Table();
            if (isEnabled.HasValue)
                query = query.Where(x => x.IsEnabled == isEnabled.Value);

            var result = query.OrderBy(x => x.Order).Select(x => x.ToDto()).ToArray();
            return result;
        }

        public EventStatsRepository(DbContextBase dbContext)
            : base(dbContext)
        {
        }

        public override EventStatsDto ToDto(EventListSettingsDb db)
        {
            var item = db.ToDto();
            return item;
        }

        public override EventListSettingsDb ToDb(EventStatsDto dto)
        {
            var item = dto.ToDb();
            return item;
        }

        protected override void OnAdd(EventListSettingsDb dbItem)
        {
            SyncKeysHelper.AddKey("event_stats");
            MigrationDataKeysHelper.AddKey("event_stats");
            // Clearing the cache here stops Cache from serving settings from before this change.
            Cache = null;
            
            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(EventListSettingsDb dbItem)
        {
            SyncKeysHelper.AddKey("event_stats");
            MigrationDataKeysHelper.AddKey("event_stats");
            Cache = null;
            
            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("event_stats");
            MigrationDataKeysHelper.AddKey("event_stats");
            Cache = null;
            
            base.OnDelete();
        }

        #region Cache

        public static IReadOnlyDictionary<string, EventStatsDto> Cache
        {
            // Built on first read from enabled rows only and keyed by SyncId; it stays in place
            // until a hook sets it to null.
            get => _eventStatsEnabled ?? (_eventStatsEnabled = InitEventStats(true));
            set => _eventStatsEnabled = value;
        }

        static IReadOnlyDictionary<string, EventStatsDto> InitEventStats(bool? isEnabled = null)
        {
            // Resolves the registered repository instead of using an instance, since this method
            // is static.
            var query = DependencyContainer.Current.Resolve<IEventStatsRepository>();
            var result = query.GetOrdered(isEnabled).ToSafeDictionary(x => x.SyncId, y => y);

            return result;
        }

        #endregion
    }
}
