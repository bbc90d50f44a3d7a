/*
 * Stores the short review statistics settings, each found by its stats type alone, and lets
 * callers read and toggle their favorite flag. A favorite is changed by looking up the row,
 * setting InFavorites and writing the row back with AddOrUpdate; a missing row stays missing.
 * Every add, update and delete hook marks "review_stats" for sync and migration data before
 * calling the base hook. Unlike the sleep and event settings repositories, this one keeps no
 * cache.
 */
namespace BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings
{
    using System.Collections.Generic;
    using Converters.StatsSettings;
    using Models.Db.StatsSettings;
    using Models.Dto.StatsSettings;
    using Base;
    using BabySleepTracker.Infrastructure.Helpers;

    public sealed class ShortReviewStatsRepository : SqliteRepositoryBaseOld<ShortReviewSettingsDb, ShortReviewStatsDto>, IShortReviewStatsRepository
    {
        public IReadOnlyCollection<ShortReviewStatsDto> GetAllFavorites()
        {
            // Returns only rows flagged as favorites.
            var item = All(x => x.IsInFavorites);
            return item;

        }
        
        public bool IsInFavorites(string statsType)
        {
            var result = false;
            // The first row matching this type decides the answer; when no row matches, the result
            // is false.
            var item = Find(x => x.TypeNew == statsType);
            if (item != null)
                result = item.InFavorites;

            return result;
        }

        public void AddToFavorites(string statsType)
        {
            // Does nothing when no row has this type.
            var item = Find(x => x.TypeNew == statsType);
            if (item != null)
            {
                item.InFavorites = true;
                AddOrUpdate(item, true);
            }
        }

        public void RemoveFromFavorites(string statsType)
        {
            var item = Find(x => x.TypeNew == statsType);
            if (item != null)
            {
                item.InFavorites = false;
                AddOrUpdate(item, true);
            }
        }

        public ShortReviewStatsRepository(DbContextBase dbContext)
            : base(dbContext)
        {
        }

        public override ShortReviewStatsDto ToDto(ShortReviewSettingsDb db)
        {
            var result = db.ToDto();
            return result;
        }

        public override ShortReviewSettingsDb ToDb(ShortReviewStatsDto dto)
        {
            var result = dto.ToDb();
            return result;
        }
        
        protected override void OnAdd(ShortReviewSettingsDb dbItem)
        {
            // The key is recorded before the base hook runs, the same way in all three hooks.
            SyncKeysHelper.AddKey("review_stats");
            MigrationDataKeysHelper.AddKey("review_stats");
            
            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(ShortReviewSettingsDb dbItem)
        {
            SyncKeysHelper.AddKey("review_stats");
            MigrationDataKeysHelper.AddKey("review_stats");
            
            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("review_stats");
            MigrationDataKeysHelper.AddKey("review_stats");
            
            base.OnDelete();
        }
    }
}
