/*
 * Gives every day note a light and dark color pair based on its DayStatus, saves them in one
 * transaction, then deletes day notes whose Text is null. The color update runs first, so notes
 * about to be deleted are also updated before they are removed.
 */
using System.Linq;
using System.Linq.Expressions;
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Data.Repositories.Base;
using SQLite;
using BabySleepTracker.Data.Infrastructure.Services;

namespace BabySleepTracker.Data.Migrations
{
    public sealed class Version58Migration : SqliteMigrationBase
    {
        public override int DbVersion => 58;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            LogService.Current.Info("Migration 58");
            var dayNotes = db.Table<DayNoteDb>().ToArray();
            foreach (var dayNote in dayNotes)
            {
                // Null and 0 get the same pair; statuses 1, 2 and 3 reuse the tag pairs from
                // Version57Migration for types 2, 0 and 1; any other status keeps its current
                // colors.
                if (dayNote.DayStatus == null)
                {
                    dayNote.ColorLight = "#F5F5F5";
                    dayNote.ColorDark = "#46406B";
                    continue;
                }

                switch (dayNote.DayStatus)
                {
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

            db.UpdateAll(dayNotes, true);

            // Each matching note is removed by its own Delete call after the color update has been
            // written.
            var sleepTypes = db.Table<DayNoteDb>().Where(x => x.Text == null).ToArray();
            foreach (var sleepType in sleepTypes)
            {
                db.Delete(sleepType);
            }
        }
    }
}
