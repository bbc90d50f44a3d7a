/*
 * Extension methods that map a timed event between the SleepFoodDb entity and the EventApi model
 * by copying each property. ChildId and CategoryId are carried alongside their ForSync
 * counterparts, so both id pairs survive a round trip.
 */
using BabySleepTracker.Models.Api.Event;
using BabySleepTracker.Models.Db.Events;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class EventConverter
    {
        /// <summary>
        /// Start and end stay split into a date and a separate offset value and are never combined.
        /// StartDate is renamed to Start, while EndDate keeps its name.
        /// </summary>
        public static EventApi ToApi(this SleepFoodDb db)
        {
            return new EventApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                ChildId = db.ChildId,
                ChildIdForSync = db.ChildIdForSync,
                Start = db.StartDate,
                StartOffset = db.StartOffset,
                EndDate = db.EndDate,
                EndOffset = db.EndOffset,
                Comment = db.Comment,
                CategoryId = db.CategoryId,
                CategoryIdForSync = db.CategoryIdForSync
            };
        }

        public static SleepFoodDb ToDb(this EventApi api)
        {


            // The API DbId is assigned to the entity's Id property.
            return new SleepFoodDb
            {
                Id = api.DbId,
                SyncId = api.SyncId,
                ChildId = api.ChildId,
                ChildIdForSync = api.ChildIdForSync,
                StartDate = api.Start,
                StartOffset = api.StartOffset,
                EndDate = api.EndDate,
                EndOffset = api.EndOffset,
                Comment = api.Comment,
                CategoryId = api.CategoryId,
                CategoryIdForSync = api.CategoryIdForSync
            };
        }
    }

}
