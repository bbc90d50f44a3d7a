/*
 * Stores child records in SQLite and keeps at most one of them marked as selected, behind a static
 * cache of the selected child. Adding through AddAndSetSelected saves the child and then makes it
 * the only selected one. Every add, update or delete records the "children" key with the sync and
 * migration key helpers and clears the cache. The next cache read then finds the marked child
 * again, or marks the first stored child when none is marked.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Converters.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Children;
using BabySleepTracker.Models.Dto.Children;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Children
{
    public sealed class ChildrenRepository : SqliteRepositoryBaseOld<ChildItemDb, ChildDto>, IChildrenRepository
    {
        #region Public methods

        /// <summary>
        /// SetSelected runs after the save and does nothing for ids of zero or less, so dto.DbId
        /// must hold a positive id by the time the save returns.
        /// </summary>
        public void AddAndSetSelected(ChildDto dto)
        {
            AddOrUpdate(dto);

            SetSelected(dto.DbId);
        }

        public void SetSelected(int id)
        {
            if (id <= 0)
                return;

            // Every child is rewritten, not just the new one. With children 1, 2 and 3 and id 2,
            // the flags become false, true, false. An id that matches no child leaves all of them
            // unselected.
            IReadOnlyList<ChildDto> children = All();

            foreach (ChildDto child in children)
            {
                child.IsSelected = child.DbId == id;
            }

            AddOrUpdate(children, true);
        }

        #endregion

        #region Constructor

        public ChildrenRepository(DbContextBase dbContext) : base(dbContext) { }

        #endregion

        #region Abstract

        public override ChildDto? ToDto(ChildItemDb db) => ChildConverter.ToDto(db);

        public override ChildItemDb ToDb(ChildDto dto) => ChildConverter.ToDb(dto);

        #endregion

        #region Overrides

        protected override void OnAdd(ChildItemDb dbItem)
        {
            SyncKeysHelper.AddKey("children");
            MigrationDataKeysHelper.AddKey("children");

            Cache = null;

            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(ChildItemDb dbItem)
        {
            SyncKeysHelper.AddKey("children");
            MigrationDataKeysHelper.AddKey("children");

            Cache = null;

            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("children");
            MigrationDataKeysHelper.AddKey("children");

            Cache = null;

            base.OnDelete();
        }

        #endregion

        #region Cache

        /// <summary>
        /// Static, so every repository instance shares it; null means the next read of Cache runs
        /// InitChild.
        /// </summary>
        private static ChildDto _child;
        public static ChildDto Cache
        {
            get => _child ?? (_child = InitChild());
            set => _child = value;
        }

        /// <summary>
        /// Resolves the repository from the container because it is static. When no child is
        /// marked, it takes the first child in All() order and persists that choice through
        /// SetSelected. With no children at all, it returns null.
        /// </summary>
        static ChildDto InitChild()
        {
            IChildrenRepository repo = DependencyContainer.Current.Resolve<IChildrenRepository>();

            ChildDto dto = repo.Find(x => x.IsSelected);

            if (dto == null)
            {
                IReadOnlyList<ChildDto> childDtos = repo.All();

                if (childDtos.Any())
                {
                    dto = childDtos[0];
                    repo.SetSelected(dto.DbId);
                }
            }

            return dto;
        }

        #endregion
    }
}
