/*
 * Holds the database name as one shared value.
 */
namespace BabySleepTracker.Infrastructure.Const
{
    public static class DatabaseNames
    {
        public static string TrackerDbName => "babydreamdb";
    }
}
