/*
 * Stores sleep tags in SQLite and serves them sorted by Order, along with the highest Order in
 * use. Every add, update or delete records the "tags" key with the sync and migration key helpers
 * and sets a static cache to null. That cache maps each tag's SyncId to its DTO and is rebuilt
 * from GetOrdered on the next read.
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
    public sealed class TagRepository : SqliteRepositoryBaseOld<SleepTagDb, SleepTagDto>, ITagRepository
    {
        #region Public methods

        /// <summary>
        /// Loads every tag through All() and sorts them in memory by Order ascending.
        /// </summary>
        public IReadOnlyList<SleepTagDto> GetOrdered()
        {
            return All()
                .OrderBy(x => x.Order)
                .ToArray();
        }

        /// <summary>
        /// Returns null when there are no tags, because Max over an empty sequence of int throws.
        /// For stored orders 2, 5 and 4, it returns 5.
        /// </summary>
        public int? GetMaxOrder()
        {
            int? maxOrder = null;

            if (Any())
            {
                IReadOnlyList<SleepTagDto> tags = All();
                maxOrder = tags.Max(x => x.Order);
            }

            return maxOrder;
        }

        #endregion

        #region Constructor

        public TagRepository(DbContextBase dbContext) : base(dbContext) { }

        #endregion

        #region Abstract

        public override SleepTagDto ToDto(SleepTagDb db) => SleepTagConverter.ToDto(db);

        public override SleepTagDb ToDb(SleepTagDto dto) => SleepTagConverter.ToDb(dto);

        #endregion

        #region Overrides

        protected override void OnAdd(SleepTagDb dbItem)
        {
            SyncKeysHelper.AddKey("tags");
            MigrationDataKeysHelper.AddKey("tags");

            Cache = null;

            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(SleepTagDb dbItem)
        {
            SyncKeysHelper.AddKey("tags");
            MigrationDataKeysHelper.AddKey("tags");

            Cache = null;

            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("tags");
            MigrationDataKeysHelper.AddKey("tags");

            Cache = null;

            base.OnDelete();
        }

        #endregion

        #region Cache

        /// <summary>
        /// Static and shared by all instances; null means the next read runs InitTags.
        /// </summary>
        private static IReadOnlyDictionary<string, SleepTagDto> _tags;
        public static IReadOnlyDictionary<string, SleepTagDto> Cache
        {
            get => _tags ?? (_tags = InitTags());
            set => _tags = value;
        }

        static IReadOnlyDictionary<string, SleepTagDto> InitTags()
        {
            // Keyed by SyncId, so callers look tags up by their sync id rather than their database
            // id.
            return DependencyContainer.Current.Resolve<ITagRepository>().GetOrdered()
                                      .ToSafeDictionary(x => x.SyncId,
                                                        y => y);
        }

        #endregion
    }
}
