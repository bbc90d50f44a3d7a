/*
 * Extension methods that copy a planned sleep between the PlanningSleepDb entity and the
 * FutureSleepApi model. Child and place references are carried both as local ids and as ForSync
 * ids, plus a start time with its offset.
 */
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Db.Sleeps;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class FutureSleepConverter
    {
        public static FutureSleepApi ToApi(this PlanningSleepDb db)
        {
            return new FutureSleepApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                ChildId = db.ChildId,
                ChildIdForSync = db.ChildIdForSync,
                Start = db.Start,
                StartOffset = db.StartOffset,
                PlaceId = db.PlaceId,
                PlaceIdForSync = db.PlaceIdForSync
            };
        }

        public static PlanningSleepDb ToDb(this FutureSleepApi api)
        {


            // Unlike the child, category and event converters, this one assigns the API DbId to
            // the entity's DbId property rather than to Id.
            return new PlanningSleepDb
            {
                DbId = api.DbId,
                SyncId = api.SyncId,
                ChildId = api.ChildId,
                ChildIdForSync = api.ChildIdForSync,
                Start = api.Start,
                StartOffset = api.StartOffset,
                PlaceId = api.PlaceId,
                PlaceIdForSync = api.PlaceIdForSync
            };
        }
    }

}
