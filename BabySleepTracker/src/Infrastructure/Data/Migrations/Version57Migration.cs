/*
 * Assigns a fixed light and dark color pair to sleep tags of the New, Sick and Tired types,
 * matching each row's integer Type against the enum value.
 */
using System.Linq;
using SQLite;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version57Migration : SqliteMigrationBase
    {
        public override int DbVersion => 57;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var items = db.Table<SleepTagDb>().ToArray();
            foreach (var item in items)
            {
                // Tags of any other type keep their colors, but every loaded row, changed or not,
                // is passed to UpdateAll and written back.
                if (item.Type == (int)SleepTagEnum.New)
                {
                    item.Color = "#E36109";
                    item.ColorDark = "#FFAD74";
                }
                else if (item.Type == (int)SleepTagEnum.Sick)
                {
                    item.Color = "#21863B";
                    item.ColorDark = "#93F0A9";
                }
                else if (item.Type == (int)SleepTagEnum.Tired)
                {
                    item.Color = "#CC2234";
                    item.ColorDark = "#FF808E";
                }
            }

            db.UpdateAll(items);
        }
    }
}
