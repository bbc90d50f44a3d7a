/*
 * Holds the tracker database name as a single constant string.
 */
namespace BabySleepTracker.Const
{
    public static class DatabaseNames
    {
        public static string TrackerDbName => "babydreamdb";
    }
}
