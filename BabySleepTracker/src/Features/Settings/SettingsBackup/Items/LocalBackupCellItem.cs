/*
 * Builds one list cell from a backup file path, taking the file's creation time for sorting and
 * for a relative label, and its length for a readable size. All values are fixed at construction.
 */
using System;
using System.IO;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Settings.SettingsBackup.Items;

public sealed class LocalBackupCellItem : CellItemBase
{
    public LocalBackupCellItem(string filePath)
    {
        FilePath = filePath;

        var fileInfo = new FileInfo(filePath);

        // Raw creation time, which the view model uses to sort newest first.
        Date = fileInfo.CreationTime;

        if (fileInfo.CreationTime.Date == NodaTimeHelper.Today)
        {
            Detail = LocalizedResources.Today;
        }
        else if (fileInfo.CreationTime.Date == NodaTimeHelper.Today.AddDays(-1d))
        {
            Detail = LocalizedResources.Yesterday;
        }
        else
        {
            // Whole calendar days: a file created three calendar days before Today shows as "-3"
            // plus the short day suffix.
            var daysDiffer = (int) (NodaTimeHelper.Today - fileInfo.CreationTime.Date).TotalDays;
            Detail = $"-{daysDiffer}{LocalizedResources.Day_Short}";
        }

        // The size text is formatted by the helper with a space as separator.
        Size = FileSystemHelper.BytesToString(fileInfo.Length, " ");
    }

    public DateTime Date { get; }

    public string FilePath { get; }

    public string Detail { get; }

    public string Size { get; }
}
