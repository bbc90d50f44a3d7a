/*
 * Gives the same repository contract for entities derived from DbEntityOld. It adds single and
 * batch InsertOrReplaceRaw, batch AddOrUpdate of DTOs and an In lookup by integer keys, but has no
 * Add for DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BabySleepTracker.Models.Db.Base;
using BabySleepTracker.Models.Dto;
using SQLite;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Base
{
    public interface ISqliteRepositoryBaseOld<TDb, TDto> where TDb : DbEntityOld where TDto : DtoBase
    {
        TableQuery<TDb> Table();

        TDto ToDto(TDb db);

        TDb ToDb(TDto dto);

        void AddRaw(IEnumerable<TDb> dbItems);

        void UpdateRaw(IEnumerable<TDb> dbItems);

        void InsertOrReplaceRaw(TDb dbItem);

        void AddOrUpdate(TDto dto, bool withTrigger = true);

        void InsertOrReplaceRaw(IEnumerable<TDb> dbItems);

        void AddOrUpdate(IEnumerable<TDto> items, bool withTrigger = true);

        void Delete(bool withTrigger = true);

        void Delete(object primaryKey, bool withTrigger = true);

        void Delete(Expression<Func<TDb, bool>> predicate, bool withTrigger = true);

        TDto Find(object key);

        /// <summary>
        /// Keys here are ints, while the Find overloads take a key as object.
        /// </summary>
        IReadOnlyList<TDto> In(IEnumerable<int> keys);

        TDto Find(Expression<Func<TDb, bool>> predicate);

        IReadOnlyList<TDto> All(Expression<Func<TDb, bool>> predicate = null);

        IReadOnlyList<TDb> AllRaw(Expression<Func<TDb, bool>> predicate = null);

        /// <summary>
        /// These Func predicates, like those in the newer base, cannot be translated to SQL by
        /// SQLite-net.
        /// </summary>
        bool Any(Func<TDb, bool> predicate = null);

        int Count(Func<TDb, bool> predicate = null);

        void CheckAndFillSyncId();
    }
}
