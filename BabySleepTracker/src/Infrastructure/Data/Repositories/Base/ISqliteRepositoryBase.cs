/*
 * Sets the generic repository contract for entities derived from DbEntity, with every DTO call
 * converted through ToDto and ToDb. Methods ending in Raw work on database entities directly and
 * skip the DTO mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BabySleepTracker.Models.Db.Base;
using BabySleepTracker.Models.Dto;
using SQLite;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Base
{
    public interface ISqliteRepositoryBase<TDb, TDto> where TDb : DbEntity where TDto : DtoBase
    {
        /// <summary>
        /// Returns a SQLite-net TableQuery for composing custom queries.
        /// </summary>
        TableQuery<TDb> Table();

        TDto ToDto(TDb db);

        TDb ToDb(TDto dto);

        void AddRaw(IEnumerable<TDb> dbItems);

        void UpdateRaw(IEnumerable<TDb> dbItems);

        void Add(TDto dto);

        /// <summary>
        /// withTrigger defaults to true, and so does every Delete overload.
        /// </summary>
        void AddOrUpdate(TDto item, bool withTrigger = true);

        void Add(IEnumerable<TDto> dtos);

        void Delete(bool withTrigger = true);

        void Delete(object primaryKey, bool withTrigger = true);

        void Delete(Expression<Func<TDb, bool>> predicate, bool withTrigger = true);

        TDto Find(object key);

        TDto Find(Expression<Func<TDb, bool>> predicate);

        IReadOnlyList<TDto> All(Expression<Func<TDb, bool>> predicate = null);

        IReadOnlyList<TDb> AllRaw(Expression<Func<TDb, bool>> predicate = null);

        /// <summary>
        /// Any and Count take a compiled Func, which SQLite-net cannot turn into SQL as it does the
        /// Expression predicates.
        /// </summary>
        bool Any(Func<TDb, bool> predicate = null);

        int Count(Func<TDb, bool> predicate = null);

        void CheckAndFillSyncId();
    }
}
