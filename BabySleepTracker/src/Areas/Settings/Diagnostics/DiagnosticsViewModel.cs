/*
 * Backs a diagnostics screen that reads every file in the log directory, keeps those created on
 * the selected date, and shows their entries newest first as SystemLogCellItem rows. Loading runs
 * once on first appearance, again when a refresh key is passed, and again whenever SelectedDate
 * changes after the first load. Sharing writes the rows shown to a cache file, then either opens
 * the system share sheet or, outside iOS, can save that file to Downloads. InputTransparent
 * doubles as a busy flag that blocks a second share while one is running.
 */
using BabySleepTracker.Areas.Settings.Diagnostics.Items;
using BabySleepTracker.Const;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Extensions;

namespace BabySleepTracker.Areas.Settings.Diagnostics
{
    public sealed class DiagnosticsViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts at today, which is also MaximumDate, so the picker begins on the newest allowed
        /// day.
        /// </summary>
        private DateTime _selectedDate = NodaTimeHelper.Today;
        /// <summary>
        /// Set by InitAsync to the creation date of the oldest log file, or today when there are
        /// none.
        /// </summary>
        private DateTime _minimumDate;

        /// <summary>
        /// The first check short-circuits, so navParameters is only read once IsInitCompleted is
        /// true. IsInitCompleted is set after InitAsync finishes, so date changes made during the
        /// first load do not start a second load.
        /// </summary>
        public override async System.Threading.Tasks.Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            //note: for don't load logs after go onto first pages
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                ShowAnimation();

                await InitAsync();

                HideAnimation();

                IsInitCompleted = true;
            }
        }

        public System.Windows.Input.ICommand ShareCommand
        {
            // A new command is built on every read of this property.
            get => Infrastructure.Helpers.CommandHelper.Create(OnShare);
        }

        private async System.Threading.Tasks.Task OnShare()
        {
            // Returning here stops a second tap from writing and sharing the file again while the
            // first share is still awaiting.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // InnerItem holds the merged entry text, so the exported file keeps the newest-first
            // order shown on screen.
            string[] logLinesAsArray = Items.Select(x => x.InnerItem).ToArray();

            // The date is formatted as yyyy_MM_dd, so the name has no slashes and stays a single
            // file inside the cache directory.
            string logFileName = OtherConstant.LogFileName + $"_{SelectedDate:yyyy_MM_dd}" + $".{OtherConstant.LogExtension}";
            string logFilePath = Path.Combine(FileSystem.CacheDirectory, logFileName);
            // An existing file with the same name is overwritten, so exporting the same day twice
            // replaces the earlier copy.
            await File.WriteAllLinesAsync(logFilePath, logLinesAsArray);

            bool needCommonShareDialog = false;

            if (DeviceHelper.IsIos)
            {
                needCommonShareDialog = true;
            }
            else
            {
                // The chosen text is compared with the localized labels. If the sheet is dismissed
                // or returns anything else, neither branch runs and the file is neither saved nor
                // shared.
                string actionResult = await PopupManager.ShowActionSheetAsync(new ContextMenuPopupConfig(LocalizedResources.SaveFile)
                {
                    Items =
                    {
                        new ContextMenuSelectableItem(LocalizedResources.SaveFile_InDownloads, false),
                        new ContextMenuSelectableItem(LocalizedResources.SaveFile_Other, false),
                    }
                });

                if (actionResult == LocalizedResources.SaveFile_Other)
                {
                    needCommonShareDialog = true;
                }
                else if (actionResult == LocalizedResources.SaveFile_InDownloads)
                {
                    await SaveFileImplementationAsync(logFilePath);
                }
            }

            if (needCommonShareDialog)
            {
                await Share.RequestAsync(new ShareFileRequest(logFileName, new FileResult(logFilePath)));
            }

            InputTransparent = false;
        }

        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                // Store the new date first, because InitAsync reads SelectedDate to filter files.
                SetProperty(ref _selectedDate, value);

                if (IsInitCompleted)
                {
                    // The load is not awaited, so the setter returns at once and Items is replaced
                    // when reading finishes.
                    InitAsync().FireAndForget();
                }
            }
        }

        public DateTime MinimumDate
        {
            get => _minimumDate;
            set => SetProperty(ref _minimumDate, value);
        }

        public DateTime MaximumDate => NodaTimeHelper.Today;

        public ObservableRangeCollection<SystemLogCellItem> Items { get; } = new ObservableRangeCollection<SystemLogCellItem>();

        private async System.Threading.Tasks.Task InitAsync()
        {
            // All files in the folder are taken, with no filter on name or extension.
            FileInfo[] logFiles = Directory.GetFiles(LogService.LogPath)
                .Select(x => new FileInfo(x))
                .ToArray();

            if (logFiles.Any())
            {
                // Sorting newest first and then taking Last gives the oldest file. Only its date
                // part is kept, so the picker allows that whole day.
                MinimumDate = logFiles
                    .OrderByDescending(x => x.CreationTime).
                    Last().CreationTime.Date;
            }
            else
            {
                MinimumDate = NodaTimeHelper.Today;
            }

            List<string> allLogLines = new List<string>();

            // Matching uses file creation dates, not the timestamps inside the lines. Files are
            // visited newest first.
            foreach (FileInfo fInfo in logFiles
                .OrderByDescending(x => x.CreationTime)
                .Where(x => x.CreationTime.Date == SelectedDate.Date))
            {
                string[] oneDayLogLines = await File.ReadAllLinesAsync(fInfo.FullName);

                List<string> mergedLogLines = new List<string>();

                foreach (string line in oneDayLogLines)
                {
                    // A line with a level tag starts a new entry. Any other line, such as a
                    // stack-trace line, is appended to the previous entry with no separator.
                    // Untagged lines before the first tagged line are dropped.
                    if (line.Contains("[ERR]") || line.Contains("[WRN]") || line.Contains("[INF]"))
                    {
                        mergedLogLines.Add(line);
                    }
                    else if (mergedLogLines.Any())
                    {
                        string last = mergedLogLines.Last();
                        last += line;
                        mergedLogLines[mergedLogLines.Count - 1] = last;
                    }
                }

                // Reversing puts the newest entry of each file first, matching the newest-first
                // order of the files.
                mergedLogLines.Reverse();

                allLogLines.AddRange(mergedLogLines);
            }

            // ReplaceRange swaps all rows at once, replacing the previous day's items.
            Items.ReplaceRange(allLogLines.Select(x => new SystemLogCellItem(x)));
        }

        /// <summary>
        /// Called only from the non-iOS branch of OnShare. It asks for write permission before
        /// handing the file to the platform service.
        /// </summary>
        private static async System.Threading.Tasks.Task SaveFileImplementationAsync(string filePath)
        {
            bool isPermissionGranted = await PermissionHelper.CheckAndRequestWriteStorageAsync();

            if (!isPermissionGranted)
            {
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.WriteStorage_Permission);
            }
            else
            {
                IDroidDependencyService dependencyService = DependencyService.Get<IDroidDependencyService>();

                bool saveResult = await dependencyService.SaveToDownloadsAsync(filePath);

                if (saveResult)
                {
                    // On success and failure, the messages reuse the backup screen's strings.
                    ToastHelper.ShowInfo(LocalizedResources.BackupViewModel_Success);
                }
                else
                {
                    await PopupManager.ShowErrorAsync(LocalizedResources.Backup_Error_CreateBackup);
                }
            }
        }
    }
}
