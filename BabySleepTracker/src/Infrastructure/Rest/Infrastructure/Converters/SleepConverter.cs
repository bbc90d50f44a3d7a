/*
 * Converts sleep records between SleepItemDb and SleepApi field by field, with StartTime and
 * EndTime renamed to Start and End.
 */
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Db.Sleeps;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class SleepConverter
    {
        /// <summary>
        /// Values go across as they are: the offsets, both child ids, the comment and the night
        /// flag. Places and Tags are assigned directly rather than rebuilt.
        /// </summary>
        public static SleepApi ToApi(this SleepItemDb db)
        {
            return new SleepApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                ChildId = db.ChildId,
                ChildIdForSync = db.ChildIdForSync,
                Start = db.StartTime,
                StartOffset = db.StartOffset,
                End = db.EndTime,
                EndOffset = db.EndOffset,
                Comment = db.Comment,
                IsNight = db.IsNight,
                Places = db.Places,
                Tags = db.Tags
            };
        }

        /// <summary>
        /// Sets Id, not DbId, from the API's DbId. Start and End go back to StartTime and EndTime.
        /// </summary>
        public static SleepItemDb ToDb(this SleepApi api)
        {
            return new SleepItemDb
            {
                Id = api.DbId,
                SyncId = api.SyncId,
                ChildId = api.ChildId,
                ChildIdForSync = api.ChildIdForSync,
                StartTime = api.Start,
                StartOffset = api.StartOffset,
                EndTime = api.End,
                EndOffset = api.EndOffset,
                Comment = api.Comment,
                IsNight = api.IsNight,
                Places = api.Places,
                Tags = api.Tags
            };
        }
    }
}
