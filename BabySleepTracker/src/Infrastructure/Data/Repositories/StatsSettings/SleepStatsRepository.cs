/*
 * Stores the sleep statistics list settings, returns them sorted by Order, and keeps a static
 * lookup of the enabled ones keyed by SyncId. Any add, update or delete records "sleep_stats" for
 * sync and migration data and drops the lookup. The next Cache read then rebuilds it through the
 * repository registered in the dependency container.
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

    public sealed class SleepStatsRepository : SqliteRepositoryBaseOld<SleepListSettingsDb, SleepStatsDto>, ISleepStatsRepository
    {
        #region Public

        /// <summary>
        /// A null isEnabled returns all rows, while true or false keeps only matching rows. Rows
        /// are sorted by Order ascending, so orders 3, 0 and 12 come back as 0, 3, 12.
        /// </summary>
        public IReadOnlyCollection<SleepStatsDto> GetOrdered(bool? isEnabled)
        {
            var query = Table();
            if (isEnabled.HasValue)
                query = query.Where(x => x.IsEnabled == isEnabled.Value);

            var result = query.OrderBy(x => x.Order).Select(ToDto).ToArray();
            return result;
        }

        public SleepStatsRepository(DbContextBase dbContext)
            : base(dbContext)
        {
        }

        public override SleepStatsDto ToDto(SleepListSettingsDb db)
        {
            var item = db.ToDto();
            return item;
        }

        public override SleepListSettingsDb ToDb(SleepStatsDto dto)
        {
            var item = dto.ToDb();
            return item;
        }



        #endregion

        #region Repo's sync support

        protected override void OnAdd(SleepListSettingsDb dbItem)
        {
            SyncKeysHelper.AddKey("sleep_stats");
            MigrationDataKeysHelper.AddKey("sleep_stats");
            // Without this reset, Cache would keep returning the enabled set from before the
            // change.
            Cache = null;
            
            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(SleepListSettingsDb dbItem)
        {
            SyncKeysHelper.AddKey("sleep_stats");
            MigrationDataKeysHelper.AddKey("sleep_stats");
            Cache = null;
            
            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("sleep_stats");
            MigrationDataKeysHelper.AddKey("sleep_stats");
            Cache = null;
            
            base.OnDelete();
        }

        #endregion

        #region Cache

        public static IReadOnlyDictionary<string, SleepStatsDto> Cache
        {
            // Filled lazily with enabled rows only, so Cache never holds disabled settings.
            get => _sleepStatsEnabled ?? (_sleepStatsEnabled = InitSleepStats(true));
            set => _sleepStatsEnabled = value;
        }

        static IReadOnlyDictionary<string, SleepStatsDto> InitSleepStats(bool? isEnabled = null)
        {
            // Static code has no instance, so the query goes through the registered repository.
            var query = DependencyContainer.Current.Resolve<ISleepStatsRepository>();
            var result = query.GetOrdered(isEnabled).ToSafeDictionary(x => x.SyncId, y => y);

            return result;
        }

        /// <summary>
        /// Shared by all instances; null means the lookup has not been built yet or has been
        /// invalidated.
        /// </summary>
        private static IReadOnlyDictionary<string, SleepStatsDto> _sleepStatsEnabled;

        #endregion
    }
}
