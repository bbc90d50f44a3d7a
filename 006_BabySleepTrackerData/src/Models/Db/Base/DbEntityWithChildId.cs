/*
 * Base for rows that belong to one child, adding the child id.
 */
using SQLite;

namespace BabySleepTracker.Data.Models.Db.Base
{
    public abstract class DbEntityWithChildId : DbEntity_Old
    {
        public int ChildId { get; set; }
    }
}
