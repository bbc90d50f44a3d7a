/*
 * Overwrites the colors of every sleep place with the default place light and dark colors,
 * discarding any color a row already had; an empty table leads to an update of nothing.
 */
using System.Linq;
using SQLite;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Models.Db.Children;
using BabySleepTracker.Models.Db.Sleeps;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version59Migration : SqliteMigrationBase
    {
        public override int DbVersion => 59;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var items = db.Table<SleepPlaceDb>().ToArray();
            foreach (var item in items)
            {
                item.Color = DefaultColors.PlaceLight;
                item.ColorDark = DefaultColors.PlaceDark;
            }

            db.UpdateAll(items);
        }
    }
}
