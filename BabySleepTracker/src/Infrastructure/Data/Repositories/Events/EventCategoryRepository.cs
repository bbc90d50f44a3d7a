/*
 * Stores event categories in SQLite and serves them sorted by their Order value, along with the
 * highest Order in use. Every add, update or delete records the "event_categories" key with the
 * sync and migration key helpers and clears a static cache. That cache maps each category's SyncId
 * to its DTO and is rebuilt from GetOrdered on the next read.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Converters.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Dto.Events;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Events
{
    public sealed class EventCategoryRepository : SqliteRepositoryBaseOld<EventCategoryDb, EventCategoryDto>, IEventCategoryRepository
    {
        #region Public methods

        /// <summary>
        /// Queries the table through the connection, sorts by Order ascending and converts each row
        /// to a DTO.
        /// </summary>
        public IReadOnlyCollection<EventCategoryDto> GetOrdered()
        {
            return DbContext.Connection.Table<EventCategoryDb>()
                            .OrderBy(x => x.Order)
                            .Select(ToDto)
                            .ToArray();
        }

        /// <summary>
        /// Returns null for an empty table, because Max over an empty sequence of int throws. For
        /// stored orders 0, 3 and 1, it returns 3.
        /// </summary>
        public int? GetMaxOrder()
        {
            int? maxOrder = null;

            if (Any())
            {
                IReadOnlyList<EventCategoryDto> categories = All();
                maxOrder = categories.Max(x => x.Order);
            }

            return maxOrder;
        }

        #endregion

        #region Constructor

        public EventCategoryRepository(DbContextBase dbContext) : base(dbContext) { }

        #endregion

        #region Abstract

        public override EventCategoryDto ToDto(EventCategoryDb db) => EventCategoryConverter.ToDto(db);

        public override EventCategoryDb ToDb(EventCategoryDto dto) => EventCategoryConverter.ToDb(dto);

        #endregion

        #region Overrides

        protected override void OnAdd(EventCategoryDb dbItem)
        {
            SyncKeysHelper.AddKey("event_categories");
            MigrationDataKeysHelper.AddKey("event_categories");

            Cache = null;

            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(EventCategoryDb dbItem)
        {
            SyncKeysHelper.AddKey("event_categories");
            MigrationDataKeysHelper.AddKey("event_categories");

            Cache = null;

            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("event_categories");
            MigrationDataKeysHelper.AddKey("event_categories");

            Cache = null;

            base.OnDelete();
        }

        #endregion

        #region Cache

        /// <summary>
        /// Static and shared; null means the next read rebuilds it from GetOrdered.
        /// </summary>
        private static IReadOnlyDictionary<string, EventCategoryDto> _categories;
        public static IReadOnlyDictionary<string, EventCategoryDto> Cache
        {
            get => _categories ?? (_categories = InitCategories());
            set => _categories = value;
        }

        static IReadOnlyDictionary<string, EventCategoryDto> InitCategories()
        {
            // Keyed by SyncId, so a lookup needs a category's sync id rather than its database id.
            return DependencyContainer.Current.Resolve<IEventCategoryRepository>().GetOrdered()
                                      .ToSafeDictionary(x => x.SyncId,
                                                        y => y);
        }

        #endregion
    }
}
