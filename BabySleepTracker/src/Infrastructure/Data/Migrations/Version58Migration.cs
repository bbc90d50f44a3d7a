/*
 * Gives each day note a light and dark color chosen by its DayStatus, then deletes the notes whose
 * Text is null.
 */
using System.Linq;
using SQLite;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Models.Db.DayNotes;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version58Migration : SqliteMigrationBase
    {
        public override int DbVersion => 58;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var items = db.Table<DayNoteDb>().ToArray();
            foreach (var dayNote in items)
            {
                switch (dayNote.DayStatus)
                {
                    // A null status is treated as status 0; values outside 0 to 3 match no case
                    // and keep their existing colors.
                    case null:
                    case 0:
                        dayNote.ColorLight = "#F5F5F5";
                        dayNote.ColorDark = "#46406B";
                        break;
                    case 1:
                        dayNote.ColorLight = "#CC2234";
                        dayNote.ColorDark = "#FF808E";
                        break;
                    case 2:
                        dayNote.ColorLight = "#E36109";
                        dayNote.ColorDark = "#FFAD74";
                        break;
                    case 3:
                        dayNote.ColorLight = "#21863B";
                        dayNote.ColorDark = "#93F0A9";
                        break;
                }
            }

            db.UpdateAll(items);

            // Queried again after UpdateAll, so rows with null Text are recolored first and then
            // removed; notes with an empty but non-null Text are kept.
            var itemsForRemove = db.Table<DayNoteDb>().Where(x => x.Text == null).ToArray();
            //Удаляем все записи, где в тексте NULL.
            foreach (var item in itemsForRemove)
            {
                // Rows are deleted one at a time by primary key.
                db.Delete(item);
            }
        }
    }
}
