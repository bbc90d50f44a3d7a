/*
 * Builds the display row for one cloud backup. It keeps the backup's cloud index and original
 * creation date, and precomputes the short local date, the time text and a relative-day label such
 * as today, yesterday or a number of days ago.
 */
using System;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.Backup.Items
{
    public sealed class CloudBackupCellItem : CellItemBase
    {
        public int IndexInCloud { get; }
        public DateTime Date { get; }
        public string? DateString { get; }
        public string? TimeString { get; }
        public string Detail { get; }
        public string Url { get; }
        
        public CloudBackupCellItem(int index, DateTime creationDate)
        {
            IndexInCloud = index;
            Date = creationDate;
            // DateTime.ToLocalTime treats a value of Unspecified kind as UTC, so all the text
            // below uses local time while Date keeps the original value.
            var localDate = creationDate.ToLocalTime();
            DateString = localDate.ToShortDateString();
            TimeString = localDate.ToShortTimeString();

            if (localDate.Date.IsToday())
                Detail = LocalizedResources.Common_Today;
            else if (localDate.Date == NodaTimeHelper.Today.AddDays(-1))
                Detail = LocalizedResources.Common_Yesterday;
            else
            {
                // For example, a local date three days before NodaTimeHelper.Today gives days = 3,
                // which becomes "3", the nominative day word and a fixed suffix that does not come
                // from LocalizedResources.
                int days = (int) (NodaTimeHelper.Today - localDate.Date).TotalDays;
                Detail = days +" "+StringManager.GetDaysDurationNominative(days)+" назад";
            }
        }
    }
}
