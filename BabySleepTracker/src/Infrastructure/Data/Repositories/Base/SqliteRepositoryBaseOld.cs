/*
 * Generic SQLite repository for rows derived from DbEntityOld, converting between rows and DTOs
 * with the abstract ToDto and ToDb. It reaches the database through a DbContext that subclasses
 * can also use. Like SqliteRepositoryBase, it offers raw and DTO reads, deletes and after-write
 * hooks, but every write path fills a blank SyncId before storing. It adds InsertOrReplace, batch
 * AddOrUpdate and a lookup by a list of keys. Exceptions in the save paths are logged through
 * LogService.Current, while delete failures are caught, and only the delete by key logs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using SQLite;

using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Db.Base;
using BabySleepTracker.Models.Dto;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Base
{
    public abstract class SqliteRepositoryBaseOld<TDb, TDto> : ISqliteRepositoryBaseOld<TDb, TDto>
        where TDb : DbEntityOld, new()
        where TDto : DtoBase
    {
        public abstract TDto ToDto(TDb db);
        public abstract TDb ToDb(TDto dto);

        public TableQuery<TDb> Table()
        {
            return DbContext.Connection.Table<TDb>();
        }

        /// <summary>
        /// Inserts rows as given after filling blank SyncIds, with no hooks; the final true runs
        /// the batch in one transaction.
        /// </summary>
        public void AddRaw(IEnumerable<TDb> dbItems)
        {
            if (dbItems == null)
                return;

            foreach (var dbItem in dbItems)
            {
                SetSyncId(dbItem);
            }

            DbContext.Connection.InsertAll(dbItems, typeof(TDb), true);
        }

        /// <summary>
        /// Writes rows back by primary key as they are, without SyncId filling or hooks; a null
        /// list is ignored.
        /// </summary>
        public void UpdateRaw(IEnumerable<TDb> dbItems)
        {
            if (dbItems == null)
                return;

            DbContext.Connection.UpdateAll(dbItems);
        }

        /// <summary>
        /// InsertOrReplace replaces any existing row with the same primary key and inserts
        /// otherwise. A blank SyncId is filled first, no hooks run, and errors are logged rather
        /// than rethrown.
        /// </summary>
        public void InsertOrReplaceRaw(TDb dbItem)
        {
            if (dbItem == null)
                return;

            try
            {
                SetSyncId(dbItem);
                DbContext.Connection.InsertOrReplace(dbItem, typeof(TDb));
            }
            catch (Exception ex)
            {
                // handle exception
                LogService.Current.Error(ex);
            }
        }

        /// <summary>
        /// Each row is written and its errors logged separately, so one failing row does not stop
        /// the later ones.
        /// </summary>
        public void InsertOrReplaceRaw(IEnumerable<TDb> dbItems)
        {
            if (dbItems == null)
                return;

            foreach (var dbItem in dbItems)
            {
                InsertOrReplaceRaw(dbItem);
            }
        }

        /// <summary>
        /// SyncId is filled before the branch, so updates also fix a blank SyncId in the row. Only
        /// the insert path copies DbId and SyncId back to the DTO. For example, a DTO with DbId 7
        /// and no SyncId is stored with a new GUID while dto.SyncId stays empty.
        /// </summary>
        public virtual void AddOrUpdate(TDto dto, bool withTrigger = true)
        {
            if (dto == null)
                return;

            var dbItem = ToDb(dto);
            try
            {
                SetSyncId(dbItem);
                // A DbId of 0 marks a row that was never stored, so it is inserted; any other key
                // updates the existing row.
                if (dbItem.DbId == 0)
                {
                    DbContext.Connection.Insert(dbItem, typeof(TDb));

                    // update dto
                    dto.DbId = dbItem.DbId;
                    dto.SyncId = dbItem.SyncId;

                    if (withTrigger)
                        OnAdd(dbItem);
                }
                else
                {
                    DbContext.Connection.Update(dbItem, typeof(TDb));

                    if (withTrigger)
                        OnUpdate(dbItem);
                }
            }
            catch (Exception ex)
            {
                // handle exception
                LogService.Current.Error(ex);
            }
        }

        /// <summary>
        /// Applies the same withTrigger to every item, and a null element returns early inside the
        /// single-item call.
        /// </summary>
        public void AddOrUpdate(IEnumerable<TDto> items, bool withTrigger = true)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                AddOrUpdate(item, withTrigger);
            }
        }

        #region Delete
        /// <summary>
        /// Each delete calls OnDelete only after the delete succeeds; exceptions are caught here,
        /// and only the delete by key logs them.
        /// </summary>
        public void Delete(bool withTrigger = true)
        {
            try
            {
                DbContext.Connection.DeleteAll<TDb>();

                if (withTrigger)
                    OnDelete();
            }
            catch (Exception ex)
            {
            }
        }

        public void Delete(object primaryKey, bool withTrigger = true)
        {
            try
            {
                DbContext.Connection.Delete<TDb>(primaryKey);

                if (withTrigger)
                    OnDelete();
            }
            catch (Exception ex)
            {
                LogService.Current.Error(ex);
            }
        }

        public void Delete(Expression<Func<TDb, bool>> predicate, bool withTrigger = true)
        {
            try
            {
                DbContext.Connection.Table<TDb>().Delete(predicate);

                if (withTrigger)
                    OnDelete();
            }
            catch (Exception ex)
            {
            }
        }
        #endregion Delete

        public TDto Find(object key)
        {
            var result = DbContext.Connection.Find<TDb>(key);
            if (result == null)
                return default;

            return ToDto(result);
        }

        /// <summary>
        /// Finds keys one at a time and skips keys with no row, so the result follows key order and
        /// can be shorter than keys. Duplicate keys give duplicate DTOs, and keys must not be null.
        /// </summary>
        public IReadOnlyList<TDto> In(IEnumerable<int> keys)
        {
            var result = new List<TDto>();
            foreach (var key in keys)
            {
                var dbItem = DbContext.Connection.Find<TDb>(key);
                if (dbItem != null)
                {
                    result.Add(ToDto(dbItem));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first row matching the predicate converted to a DTO, or null when none
        /// matches.
        /// </summary>
        public TDto Find(Expression<Func<TDb, bool>> predicate)
        {
            var result = DbContext.Connection.Find(predicate);
            if (result == null)
                return default;

            return ToDto(result);
        }

        public IReadOnlyList<TDto> All(Expression<Func<TDb, bool>> predicate = null)
        {
            var f = DbContext.Connection.Table<TDb>();
            if (predicate != null)
                f = f.Where(predicate);

            var result = f.Select(ToDto);
            return result.ToArray();
        }

        public IReadOnlyList<TDb> AllRaw(Expression<Func<TDb, bool>> predicate = null)
        {
            var f = DbContext.Connection.Table<TDb>();
            if (predicate != null)
                f = f.Where(predicate);

            var result = f.ToArray();
            return result;
        }

        /// <summary>
        /// The Func predicate is tested in memory on each row as it is read, and the same holds for
        /// Count.
        /// </summary>
        public bool Any(Func<TDb, bool> predicate = null)
        {
            if (predicate != null)
                return DbContext.Connection.Table<TDb>().Any(predicate);
            
            return DbContext.Connection.Table<TDb>().Any();
        }

        public int Count(Func<TDb, bool> predicate = null)
        {
            if (predicate != null)
                return DbContext.Connection.Table<TDb>().Count(predicate);

            return DbContext.Connection.Table<TDb>().Count();
        }

        /// <summary>
        /// Backfill goes through DTOs: rows with a null SyncId are read with All, given GUIDs and
        /// saved with AddOrUpdate. AddOrUpdate updates each by its existing DbId and, with its
        /// default flag, calls OnUpdate once per row.
        /// </summary>
        public void CheckAndFillSyncId()
        {
            if (Any(x => x.SyncId == null))
            {
                var items = All(x => x.SyncId == null);
                foreach (var item in items)
                {
                    if (string.IsNullOrWhiteSpace(item.SyncId))
                        item.SyncId = Guid.NewGuid().ToString();
                }
                AddOrUpdate(items);
            }
        }

        #region Internal
        /// <summary>
        /// Protected so subclasses can run their own queries on the same connection.
        /// </summary>
        protected DbContextBase DbContext { get; }

        protected SqliteRepositoryBaseOld(DbContextBase dbContext)
        {
            DbContext = dbContext;
        }

        protected virtual void OnAdd(TDb dbItem)
        {
        }

        protected virtual void OnUpdate(TDb dbItem)
        {
        }

        protected virtual void OnDelete()
        {
        }

        /// <summary>
        /// Keeps a non-blank SyncId unchanged and replaces null, empty or whitespace values with a
        /// new GUID string.
        /// </summary>
        static void SetSyncId(DbEntityWithSync dbItem)
        {
            if (string.IsNullOrWhiteSpace(dbItem.SyncId))
                dbItem.SyncId = Guid.NewGuid().ToString();
        }
        #endregion Internal
    }
}
