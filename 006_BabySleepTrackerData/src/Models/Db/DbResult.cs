/*
 * Immutable query result that pairs a read-only item list with a separate total count, both set at
 * construction.
 */
using System.Collections.Generic;

namespace BabySleepTracker.Data.Models.Db
{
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
}
