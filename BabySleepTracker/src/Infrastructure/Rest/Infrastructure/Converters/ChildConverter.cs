/*
 * Extension methods that copy a child record between its database entity and its API model,
 * property by property, with no validation or lookups. The API's Text carries the entity's Name,
 * and ColorLight and ColorDark carry Color and DarkColor.
 */
using BabySleepTracker.Models.Api.Children;
using BabySleepTracker.Models.Db.Children;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters
{
    public static class ChildConverter
    {
        public static ChildApi ToApi(this ChildItemDb db)
        {
            return new ChildApi
            {
                DbId = db.DbId,
                SyncId = db.SyncId,
                Text = db.Name,
                Birthday = db.Birthday,
                IsSelected = db.IsSelected,
                ColorLight = db.Color,
                ColorDark = db.DarkColor,
            };
        }

        /// <summary>
        /// The API DbId is written into the entity's Id property, while ToApi reads the entity's
        /// DbId.
        /// </summary>
        public static ChildItemDb ToDb(this ChildApi api)
        {
            return new ChildItemDb
            {
                Id = api.DbId,
                SyncId = api.SyncId,
                Name = api.Text,
                Birthday = api.Birthday,
                IsSelected = api.IsSelected,
                Color = api.ColorLight,
                DarkColor = api.ColorDark
            };
        }
    }

}
