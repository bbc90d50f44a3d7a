/*
 * Loads the chosen day's log entries into Items and lets the user share them as a text file.
 * InitAsync scans the log folder, sets the earliest pickable date from the oldest file, reads that
 * day's files and replaces Items with one SystemLogCellItem per entry. InitAsync runs on first
 * appearance, when a refresh key is passed, and, without being awaited, whenever SelectedDate
 * changes. OnShare writes whatever Items currently holds, so it shares exactly what is shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using BabySleepTracker.Features.Settings.SettingsLog.Items;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Const;
using System.Threading.Tasks;

namespace BabySleepTracker.Features.Settings.SettingsLog
{
    public sealed class SettingsLogViewModel : ViewModelBase
    {
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Once IsInitCompleted is set, later appearances keep the loaded list unless
            // NeedRefreshDataKey is passed.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                IsInitCompleted = true;
                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }
        }

        public ICommand ShareCommand => CommandHelper.Create(OnShare);

        public ObservableRangeCollection<SystemLogCellItem> Items { get; } = new ObservableRangeCollection<SystemLogCellItem>();

        private async Task OnShare()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            // Each item's unformatted line is written, so an entry merged from several lines stays
            // one line in the file.
            var logLines = Items.Select(x => x.InnerItem)
                                .ToArray();

            // A SelectedDate of 22 April 2023 gives a name ending in _2023_04_22, and sharing the
            // same day again overwrites that cache file.
            string fileName = $"{OtherConstant.LogFileName}_{SelectedDate:yyyy_MM_dd}.{OtherConstant.LogExtension}";
            var filePath = Path.Combine(FileSystem.CacheDirectory, fileName);

            await File.WriteAllLinesAsync(filePath, logLines);

            await ShareHelper.ShareFileAsync(filePath);

            HideAnimation();
        }

        private async Task InitAsync()
        {
            var loadVersion = ++_loadVersion;

            var allLogFiles = Directory.GetFiles(LogService.LogPath)
                                       .Select(x => new FileInfo(x))
                                       .ToArray();

            if (allLogFiles.Any())
            {
                // Descending order followed by Last picks the earliest creation time: files
                // created on 20 and 22 April give 20 April, with the time of day dropped.
                MinimumDate = allLogFiles.OrderByDescending(x => x.CreationTime).Last().CreationTime.Date;
            }
            else
            {
                MinimumDate = NodaTimeHelper.Today;
            }

            var allLogLines = new List<string>();

            // Creation date, not the file name, decides which files belong to the selected day,
            // and the newest file is read first.
            foreach (var file in allLogFiles.OrderByDescending(x => x.CreationTime).Where(x => x.CreationTime.Date == SelectedDate.Date))
            {
                var lines = await File.ReadAllLinesAsync(file.FullName);

                var list = new List<string>();

                foreach (var line in lines)
                {
                    // A tagged line starts a new entry; any other line, such as a stack frame, is
                    // appended to the previous entry with no separator, and untagged lines before
                    // the first entry are dropped.
                    if (line.Contains("[ERR]")
                        || line.Contains("[WRN]")
                        || line.Contains("[INF]"))
                    {
                        list.Add(line);
                    }
                    else if (list.Any())
                    {
                        var text = list.Last();

                        text += line;

                        list[list.Count - 1] = text;
                    }
                }

                // Each file holds entries oldest first, so reversing here and taking files newest
                // first orders the whole list newest to oldest.
                list.Reverse();

                allLogLines.AddRange(list);
            }

            if (loadVersion != _loadVersion)
            {
                return;
            }

            Items.ReplaceRange(allLogLines.Select(x => new SystemLogCellItem(x)));
        }

        private int _loadVersion;

        private DateTime _selectedDate = NodaTimeHelper.Today;

        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set 
            { 
                SetProperty(ref _selectedDate, value);
                // The reload is not awaited, so Items changes after the setter has returned.
                InitAsync().FireAndForget();
            }
        }

        private DateTime _minimumDate;

        public DateTime MinimumDate
        {
            get { return _minimumDate; }
            set { SetProperty(ref _minimumDate, value); }
        }

        public DateTime MaximumDate => NodaTimeHelper.Today;

        private static async Task SaveFileImplementationAsync(string filePath)
        {
            if (await PermissionHelper.CheckAndRequestWriteStorageAsync())
            {
                var platformSpecificDependency = DependencyService.Get<IDroidDependencyService>();

                bool result = await platformSpecificDependency.SaveToDownloadsAsync(filePath);

                if (result)
                {
                    ToastHelper.ShowInfo(LocalizedResources.Backup_Success_CreateCopy);
                }
                else
                {
                    await PopupManager.ShowErrorAsync(LocalizedResources.Backup_Error_CreateBackup);
                }
            }
            else
            {
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.WriteStorage_Permission);
            }
        }
    }
}
