/*
 * Generic base for SQLite repositories that maps between table rows of type TDb and DTOs through
 * the abstract ToDb and ToDto methods a subclass supplies. Writes convert the DTO to a row, run
 * the operation on DbContext.Connection and, on insert, copy the row's DbId back to the DTO. Reads
 * query the TDb table and convert each row, and single-row lookups return null when nothing
 * matches.
 */
using BabySleepTracker.Data.Models.Db;
using BabySleepTracker.Data.Models.Dto;

using System;
using System.Collections.Generic;
using System.Linq;

using SQLite;

namespace BabySleepTracker.Data.Repositories.Base
{
	public abstract class SqliteRepositoryBaseOld<TDb, TDto> : ISqliteRepositoryBaseOld<TDb, TDto>
		where TDb : DbEntity_Old, new()
		where TDto : DtoBase
	{
		/// <summary>
		/// Shared connection holder; every operation goes through its Connection.
		/// </summary>
		protected DbContextBase DbContext { get; }

		protected SqliteRepositoryBaseOld(DbContextBase dbContext)
		{
			DbContext = dbContext;
		}

		public abstract TDto ToDto(TDb db);
		public abstract TDb ToDb(TDto dto);

		/// <summary>
		/// Exposes the raw TDb query so callers can build their own filters.
		/// </summary>
		public TableQuery<TDb> Table() => DbContext.Connection.Table<TDb>();

		public void Add(TDto dto)
		{
			if (dto == null)
				return;

			var db = ToDb(dto);
			try
			{
				DbContext.Connection.Insert(db);
				// The DTO takes its DbId from the inserted row, so a later AddOrUpdate of the same
				// DTO updates instead of inserting again.
				dto.DbId = db.DbId;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public virtual void AddOrUpdate(TDto dto)
		{
			if (dto == null)
				return;

			var db = ToDb(dto);
			try
			{
				// A DbId of 0 marks a row not stored yet, matching DtoBase.IsNew; any other value
				// is treated as an existing row to update.
				if (db.DbId == 0)
				{
					DbContext.Connection.Insert(db);
					dto.DbId = db.DbId;
				}
				else
					DbContext.Connection.Update(db);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void Add(IEnumerable<TDto> items)
		{
			if (items == null)
				return;

			// Each item is written on its own; a null item is skipped by Add, and an exception
			// stops the loop at that item.
			foreach (var dto in items)
				Add(dto);
		}

		public void AddOrUpdate(IEnumerable<TDto> items)
		{
			if (items == null)
				return;

			foreach (var dto in items)
				AddOrUpdate(dto);
		}

		public void Delete()
		{
			try
			{
				// Removes every row of the TDb table.
				DbContext.Connection.DeleteAll<TDb>();
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void Delete(object primaryKey)
		{
			try
			{
				DbContext.Connection.Delete<TDb>(primaryKey);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void Delete(System.Linq.Expressions.Expression<Func<TDb, bool>> predicate)
		{
			try
			{
				DbContext.Connection.Table<TDb>().Delete(predicate);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public TDto Find(object key)
		{
			var db = DbContext.Connection.Find<TDb>(key);
			// A missing key yields null rather than an exception.
			return db == null ? null : ToDto(db);
		}

		public TDto Find(System.Linq.Expressions.Expression<Func<TDb, bool>> predicate)
		{
			var db = DbContext.Connection.Find<TDb>(predicate);
			return db == null ? null : ToDto(db);
		}

		public TDto FirstOrDefault()
		{
			var db = DbContext.Connection.Table<TDb>().FirstOrDefault();
			return db == null ? null : ToDto(db);
		}

		public TDto LastOrDefault()
		{
			var db = DbContext.Connection.Table<TDb>().LastOrDefault();
			return db == null ? null : ToDto(db);
		}

		public IReadOnlyList<TDto> All(System.Linq.Expressions.Expression<Func<TDb, bool>> predicate = null)
		{
			var dbSet = DbContext.Connection.Table<TDb>();
			if (predicate != null)
			{
				dbSet = dbSet.Where(predicate);
			}
			// The predicate becomes part of the table query, while ToDto runs in memory on each
			// returned row, and the result is a finished array.
			var res = dbSet.Select(ToDto).ToArray();
			return res;
		}

		public IReadOnlyList<TDb> AllRaw(System.Linq.Expressions.Expression<Func<TDb, bool>> predicate = null)
		{
			var dbSet = DbContext.Connection.Table<TDb>();
			if (predicate != null)
			{
				dbSet = dbSet.Where(predicate);
			}
			return dbSet.ToArray();
		}

		/// <summary>
		/// A Func predicate is not an expression tree, so with a predicate the rows are enumerated
		/// and tested in memory by LINQ to Objects.
		/// </summary>
		public bool Any(Func<TDb, bool> predicate = null) =>
			predicate != null ? DbContext.Connection.Table<TDb>().Any(predicate) : DbContext.Connection.Table<TDb>().Any();

		/// <summary>
		/// Same as Any: a given predicate is applied in memory, while no predicate counts through
		/// the table query itself.
		/// </summary>
		public int Count(Func<TDb, bool> predicate = null) =>
			predicate != null ? DbContext.Connection.Table<TDb>().Count(predicate) : DbContext.Connection.Table<TDb>().Count();
	}
}
