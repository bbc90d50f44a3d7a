/*
 * Paging types: a criteria record with a page number and page size, limited to DbEntity types, and
 * a result that returns one page's items with a total count.
 */
using System.Collections.Generic;
using BabySleepTracker.Models.Db.Base;

namespace BabySleepTracker.Models.Db;

public record DbCriteriaBase<T> where T : DbEntity
{
    public int Page { get; set; }
    public int ItemsPerPage { get; set; }
}

public sealed class DbResult<T>
{
    public DbResult(IReadOnlyList<T> items, int total)
    {
        Items = items;
        Total = total;
    }

    public IReadOnlyList<T> Items { get; }
    public int Total { get; }
}
