/*
 * Generic SQLite repository that works through the connection held by a DbContextBase and converts
 * between stored rows and DTOs with the ToDto and ToDb each subclass supplies. Before storing a
 * row, the write paths give it a new GUID SyncId when its own is blank. Methods taking a trigger
 * flag then call the OnAdd, OnUpdate or OnDelete hooks for subclasses to override. Reads return
 * either converted DTOs or raw rows. Exceptions inside the try block of Add are caught, logged and
 * not rethrown, so one failing DTO does not stop a batch; the other write paths rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using SQLite;

using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Dto;
using BabySleepTracker.Models.Db.Base;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Base
{
    public abstract class SqliteRepositoryBase<TDb, TDto> : ISqliteRepositoryBase<TDb, TDto>
        where TDb : DbEntity, new()
        where TDto : DtoBase
    {
        public abstract TDto ToDto(TDb db);
        public abstract TDb ToDb(TDto dto);

        /// <summary>
        /// Returns the sqlite-net query over the table so callers can add their own filters;
        /// nothing runs until it is enumerated.
        /// </summary>
        public TableQuery<TDb> Table()
        {
            return DbContext.Connection.Table<TDb>();
        }

        /// <summary>
        /// Inserts rows as given after filling any blank SyncId, and no hooks fire; the final true
        /// makes InsertAll run the whole batch in one transaction.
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
        /// Writes rows back by primary key without touching SyncId or calling hooks; a null list is
        /// ignored.
        /// </summary>
        public void UpdateRaw(IEnumerable<TDb> dbItems)
        {
            if (dbItems == null)
                return;

            DbContext.Connection.UpdateAll(dbItems);
        }

        /// <summary>
        /// Stores a DTO with InsertOrReplace and writes the resulting key back into dto.DbId, with
        /// no hooks, unlike AddOrUpdate. The row must derive from DbEntityWithSync, or the cast
        /// throws into the catch.
        /// </summary>
        public void Add(TDto dto)
        {
            if (dto == null)
                return;

            var item = ToDb(dto);
            try
            {
                SetSyncId((DbEntityWithSync)item);
                DbContext.Connection.InsertOrReplace(item, typeof(TDb));

                // check if already exist
                if (item.DbId != dto.DbId)
                {
                    // When the row's key after InsertOrReplace differs from the DTO's, the DTO's
                    // key is put back on the row and an Update is issued under it. For example,
                    // dto.DbId 5 and a row key of 9 give an Update keyed by 5.
                    item.DbId = dto.DbId;
                    DbContext.Connection.Update(item, typeof(TDb));
                }

                // update dto
                dto.DbId = item.DbId;
            }
            catch (Exception ex)
            {
                LogService.Current.Error(ex);
            }
        }

        /// <summary>
        /// Adds each DTO in turn; storage errors are caught per item, so one failing DTO does not
        /// stop the rest.
        /// </summary>
        public void Add(IEnumerable<TDto> dtos)
        {
            if (dtos == null)
                return;

            foreach (var dto in dtos)
            {
                Add(dto);
            }
        }

        /// <summary>
        /// A converted DbId of 0 means a new row and takes the insert path; any other value means
        /// update. Only the insert path assigns a SyncId and copies DbId and SyncId back to the
        /// DTO. Passing false for withTrigger skips OnAdd or OnUpdate.
        /// </summary>
        public virtual void AddOrUpdate(TDto item, bool withTrigger = true)
        {
            if (item == null)
                return;

            var dbItem = ToDb(item);
            try
            {
                if (dbItem.DbId == 0)
                {
                    SetSyncId((DbEntityWithSync)dbItem);
                    DbContext.Connection.Insert(dbItem, typeof(TDb));

                    // update dto
                    item.DbId = dbItem.DbId;
                    item.SyncId = dbItem.SyncId;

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
                throw;
            }
        }

        /// <summary>
        /// Deletes run OnDelete only after the delete call returns, and OnDelete gets no argument,
        /// so a hook cannot tell which rows went or whether any matched.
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
                throw;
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
                throw;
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
                throw;
            }
        }

        /// <summary>
        /// Looks up by primary key and returns null when no row exists, converting only a row that
        /// was found.
        /// </summary>
        public TDto Find(object key)
        {
            var result = DbContext.Connection.Find<TDb>(key);
            if (result == null)
                return default;

            return ToDto(result);
        }

        public TDto Find(Expression<Func<TDb, bool>> predicate)
        {
            var result = DbContext.Connection.Find(predicate);
            if (result == null)
                return default;

            return ToDto(result);
        }

        /// <summary>
        /// With a predicate the filter runs in the query; each row is then converted with ToDto in
        /// memory, and the result is returned as an array, which is empty for an empty table.
        /// </summary>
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
        /// The predicate is a Func, not an Expression, so it is tested in memory on rows as they
        /// are read rather than sent as SQL.
        /// </summary>
        public bool Any(Func<TDb, bool> predicate = null)
        {
            if (predicate != null)
                return DbContext.Connection.Table<TDb>().Any(predicate);
            
            return DbContext.Connection.Table<TDb>().Any();
        }

        /// <summary>
        /// As with Any, a predicate makes the count run over rows read into memory, while without
        /// one the table query does the count.
        /// </summary>
        public int Count(Func<TDb, bool> predicate = null)
        {
            if (predicate != null)
                return DbContext.Connection.Table<TDb>().Count(predicate);

            return DbContext.Connection.Table<TDb>().Count();
        }

        /// <summary>
        /// Backfills rows whose SyncId is null. Any checks first, so nothing is written when none
        /// are missing; the matching rows are then loaded, given GUIDs and saved in one UpdateAll.
        /// Rows holding an empty or whitespace SyncId are not selected.
        /// </summary>
        public void CheckAndFillSyncId()
        {
            if (Any(x => x.SyncId == null))
            {
                var items = DbContext.Connection.Table<TDb>().Where(x => x.SyncId == null).ToArray();
                foreach (var item in items)
                {
                    SetSyncId(item);
                }
                DbContext.Connection.UpdateAll(items);
            }
        }

        #region Internal
        /// <summary>
        /// Set once by the constructor; every read and write goes through its Connection.
        /// </summary>
        private DbContextBase DbContext { get; }

        protected SqliteRepositoryBase(DbContextBase dbContext)
        {
            DbContext = dbContext;
        }

        /// <summary>
        /// Keeps an existing non-blank SyncId so a row's identity survives later saves; null, empty
        /// or whitespace values get a new GUID string.
        /// </summary>
        static void SetSyncId(DbEntityWithSync dbItem)
        {
            if (string.IsNullOrWhiteSpace(dbItem.SyncId))
                dbItem.SyncId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Empty by default. Only AddOrUpdate and the Delete methods call these hooks, and only
        /// when withTrigger is true.
        /// </summary>
        protected virtual void OnAdd(TDb dbItem)
        {
        }

        protected virtual void OnUpdate(TDb dbItem)
        {
        }

        protected virtual void OnDelete()
        {
        }
        #endregion Internal
    }
}
