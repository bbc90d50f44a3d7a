/*
 * Paging criteria, a page number and a page size, tied to a DbEntity type.
 */
namespace BabySleepTracker.Data.Models.Db
{
    public record DbCriteriaBase<T> where T : DbEntity
    {
        public int Page { get; set; }
        public int ItemsPerPage { get; set; }
    }
}
