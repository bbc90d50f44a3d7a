/*
 * Moves each sleep's Place and PlaceSecond values into the separator-joined Places string and
 * clears both old columns.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Models.Db.Sleeps;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version60Migration : SqliteMigrationBase
    {
        public override int DbVersion => 60;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var items = db.Table<SleepItemDb>().ToArray();
            foreach (var item in items)
            {
                var list = new List<int>();

                if (item.Place.HasValue)
                {
                    list.Add(item.Place.Value);
                    item.Place = null;
                }

                if (item.PlaceSecond.HasValue)
                {
                    list.Add(item.PlaceSecond.Value);
                    item.PlaceSecond = null;
                }

                // Place comes before PlaceSecond: Place 3 and PlaceSecond 8 give "3", the
                // separator, then "8"; only PlaceSecond 8 gives "8"; neither gives an empty
                // string, which overwrites any earlier Places value.
                item.Places = string.Join(OtherConstant.Separator, list);
            }

            db.UpdateAll(items);
        }
    }
}
