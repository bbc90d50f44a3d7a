/*
 * Shows the app's log lines for one chosen day and lets the user export them. OnAppearingAsync
 * runs InitAsync on first appearance, or when the navigation parameters carry the refresh key.
 * After that, each change of SelectedDate reloads through InitAsync. InitAsync scans the log
 * directory, sets the earliest pickable date and fills Items. OnShare writes Items to a cache
 * file. It then opens the share sheet on iOS, or offers a save-or-share menu on other platforms.
 */
using BabySleepTracker.Areas.Settings.Diagnostics.Items;
using BabySleepTracker.Const;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Core.Extensions;
using Xamarin.Core.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.PlatformServices;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.Settings.SystemLog
{
    public sealed class DiagnosticsViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts on today, so the first load shows the current day's log.
        /// </summary>
        private DateTime _selectedDate = DateTime.Today;
        private DateTime _minimumDate;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // The short-circuit means navParameters is only inspected after the first load has
            // completed.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                ShowAnimation();
                
                await InitAsync();

                HideAnimation();

                // This is set only after the first load, so the SelectedDate setter cannot start a
                // second concurrent load while initialization is running.
                IsInitCompleted = true;
            }
        }

        /// <summary>
        /// Each item wraps one raw log line, which OnShare reads back through InnerItem.
        /// </summary>
        public ObservableRangeCollection<SystemLogCellItem> Items { get; } = new ObservableRangeCollection<SystemLogCellItem>();

        public ICommand ShareCommand => CommandHelper.Create(OnShare);

        private async Task OnShare()
        {
            // InputTransparent is used as a busy flag, so repeated taps are ignored until the
            // export flow finishes.
            if (InputTransparent)
                return;

            InputTransparent = true;

            var allLogLines = Items
                .Select(x => x.InnerItem)
                .ToArray();

            // The name is the base log name, then the selected day formatted as
            // underscore-separated year, month and day, then the log extension.
            var logFileName = $"{OtherConstant.LogFileName}{SelectedDate:_yyyy_MM_dd}.{OtherConstant.LogExtension}";
            var logFilePath = Path.Combine(FileSystem.CacheDirectory, logFileName);

            // A second export of the same day overwrites the earlier cache file.
            await File.WriteAllLinesAsync(logFilePath, allLogLines);

            var needCommonShareDialog = false;

            // If the menu is dismissed without a choice, neither branch runs, and only the cache
            // file is written.
            if (DeviceHelper.IsIos)
            {
                needCommonShareDialog = true;
            }
            else
            {
                var choosedOption = await PopupManager.ShowContextMenu(new(LocalizedResources.SaveFile)
                {
                    Items =
                    {
                        new ContextMenuSelectableItem(LocalizedResources.SaveFile_InDownloads, false),
                        new ContextMenuSelectableItem(LocalizedResources.SaveFile_Other, false)
                    }
                });

                // Options are told apart by their localized label text, so the labels must match
                // the menu items exactly.
                if (choosedOption == LocalizedResources.SaveFile_Other)
                    needCommonShareDialog = true;
                else if (choosedOption == LocalizedResources.SaveFile_InDownloads)
                    await SaveFileImplementationAsync(logFilePath);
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
                SetProperty(ref _selectedDate, value);

                // The reload is not awaited, so the setter returns before Items is refreshed.
                if (IsInitCompleted)
                    InitAsync().FireAndForget();
            }
        }

        public DateTime MinimumDate
        {
            get => _minimumDate;
            set => SetProperty(ref _minimumDate, value);
        }

        /// <summary>
        /// Reading it always yields the current day, so the picker cannot go past today.
        /// </summary>
        public DateTime MaximumDate => DateTime.Today;

        private async Task InitAsync()
        {
            var logFiles = Directory.GetFiles(LogService.LogPath)
                .Select(x => new FileInfo(x))
                .ToArray();

            // Sorting descending and then taking Last yields the oldest file's creation day. With
            // no log files, the range collapses to today.
            MinimumDate = logFiles.Any()
                ? logFiles
                    .OrderByDescending(x => x.CreationTime)
                    .Last()
                    .CreationTime
                    .Date
                : DateTime.Today;

            var allLogLines = new List<string>();
            // Only files created on the selected day are read, newest file first. Each file's
            // lines are reversed, so every file contributes its last line first.
            foreach (var item in logFiles
                         .OrderByDescending(x => x.CreationTime)
                         .Where(x => x.CreationTime.Date == SelectedDate.Date))
            {
                var lines = (await File.ReadAllLinesAsync(item.FullName)).Reverse();

                allLogLines.AddRange(lines);
            }

            // The whole collection is replaced in one step rather than item by item.
            Items.ReplaceRange(allLogLines
                .Select(x => new SystemLogCellItem(x)));
        }

        /// <summary>
        /// Reached only off iOS. It copies the exported file into Downloads through the Android
        /// dependency service, but only if write permission is granted. Otherwise a permission
        /// popup is shown instead.
        /// </summary>
        private static async Task SaveFileImplementationAsync(string filePath)
        {
            var canWriteStorage = await PermissionHelper.CanWriteStorageAsync();

            if (canWriteStorage)
            {
                var isSaveSuccess = await DependencyService
                    .Get<IDroidDependencyService>()
                    .SaveToDownloadsAsync(filePath);
                
                if (isSaveSuccess)
                {
                    ToastHelper.ShowInfo(LocalizedResources.BackupViewModel_Success);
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
