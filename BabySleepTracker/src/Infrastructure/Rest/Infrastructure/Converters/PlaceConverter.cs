/*
 * Maps sleep places between SleepPlaceDb and SleepPlaceApi, renaming fields along the way: Header
 * becomes Text, and Color becomes ColorLight.
 */
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Db.Sleeps;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class PlaceConverter
    {
        public static SleepPlaceApi ToApi(this SleepPlaceDb db)
        {
            return new SleepPlaceApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                Text = db.Header,
                Order = db.Order,
                ColorLight = db.Color,
                ColorDark = db.ColorDark
            };
        }

        /// <summary>
        /// The reverse writes the API's DbId into Id, while ToApi reads from DbId. It copies Text
        /// back to Header and ColorLight back to Color.
        /// </summary>
        public static SleepPlaceDb ToDb(this SleepPlaceApi api)
        {
            return new SleepPlaceDb
            {
                Id = api.DbId,
                SyncId = api.SyncId,
                Header = api.Text,
                Order = api.Order,
                Color = api.ColorLight,
                ColorDark = api.ColorDark
            };
        }
    }
}
