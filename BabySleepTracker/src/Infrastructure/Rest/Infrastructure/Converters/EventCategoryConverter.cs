/*
 * Extension methods that map an event category between its database entity and its API model by
 * direct property copy. The entity's ColorString and DarkColorString travel as the API's
 * ColorLight and ColorDark.
 */
using BabySleepTracker.Models.Api.Event;
using BabySleepTracker.Models.Db.Events;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class EventCategoryConverter
    {
        public static EventCategoryApi ToApi(this EventCategoryDb db)
        {
            return new EventCategoryApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                Text = db.Text,
                Order = db.Order,
                ColorLight = db.ColorString,
                ColorDark = db.DarkColorString,
            };
        }

        public static EventCategoryDb ToDb(this EventCategoryApi api)
        {


            // The API DbId lands in the entity's Id, and Order is copied unchanged in both
            // directions.
            return new EventCategoryDb
            {
                Id = api.DbId,
                SyncId = api.SyncId,
                Text = api.Text,
                ColorString = api.ColorLight,
                DarkColorString = api.ColorDark,
                Order = api.Order
            };
        }
    }

}
