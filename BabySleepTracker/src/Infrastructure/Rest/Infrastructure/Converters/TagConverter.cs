/*
 * Maps sleep tags between SleepTagDb and SleepTagApi with the same renames as sleep places: Header
 * to Text, and Color to ColorLight.
 */
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Db.Sleeps;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class TagConverter
    {
        public static SleepTagApi ToApi(this SleepTagDb db)
        {
            return new SleepTagApi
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
        /// Sets the record's Id from the API's DbId, and restores Header and Color from Text and
        /// ColorLight.
        /// </summary>
        public static SleepTagDb ToDb(this SleepTagApi api)
        {
            return new SleepTagDb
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
