/*
 * Drives the backup settings screen. On first appearance, or when navigation passes the refresh
 * key, it rebuilds the list of local backup files from two folders, sorted newest first, and gives
 * each cell the tap command. Tapping a cell offers restore or delete. Restore and file import both
 * pause widget messages and the app timer, close the database connection, and pass the backup
 * bytes to the backup facade. Export saves the database to downloads on Android or sends a copy
 * through the share sheet, and reset wipes stored keys and the database file. Commands return
 * early while InputTransparent is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Settings.SettingsBackup.Items;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;

namespace BabySleepTracker.Features.Settings.SettingsBackup;

public sealed class SettingsBackupViewModel : ViewModelBase
{
    #region Fields

    /// <summary>
    /// Resolved once in the constructor; both restore paths hand it the raw bytes of a backup
    /// through LoadAsync.
    /// </summary>
    private readonly IBackupFacade _backupFacade;

    #endregion

    #region Override methods

    public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
    {
        // IsInitCompleted is set before Init runs, so returning to the page keeps the current list
        // unless the refresh key is passed.
        if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
        {
            IsInitCompleted = true;
            ShowAnimation();
            Init();
            HideAnimation();
        }

        return base.OnAppearingAsync(navParameters);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Init fills this with ReplaceRange, so the view gets one reset rather than one notice per
    /// item; delete removes single cells.
    /// </summary>
    public ObservableRangeCollection<LocalBackupCellItem> Backups { get; } = [];

    #endregion

    #region Constructor

    public SettingsBackupViewModel()
    {
        _backupFacade = DependencyContainer.Current.Resolve<IBackupFacade>();
    }

    #endregion

    #region Commands

    public ICommand ResetAllDataCommand => CommandHelper.Create(OnResetAllData);
    public ICommand SaveToDeviceCommand => CommandHelper.Create(OnSaveToDevice);
    public ICommand SelectFromDeviceCommand => CommandHelper.Create(OnSelectFromDevice);
    /// <summary>
    /// Private because it reaches the view only through the cells, which get it in Init.
    /// </summary>
    private ICommand BackupTapCommand => CommandHelper.Create<LocalBackupCellItem>(OnBackupTap);

    #endregion

    #region Private methods

    private async Task OnResetAllData()
    {
        // Set for the whole reset so a second tap during the confirmation popup is ignored.
        if (InputTransparent)
            return;
        InputTransparent = true;

        var isConfirmed = await PopupManager.ShowConfirmationAsync(
            LocalizedResources.Warning,
            LocalizedResources.Data_ResetAll);

        if (isConfirmed)
        {
            // очищаем данные пользователя
            SecureStorageFacade.ClearValue("PasswordKey");
            SecureStorageFacade.ClearValue("TokenKey");
            SecureStorageFacade.ClearValue("LinkIdKey");
            SecureStorageFacade.ClearValue("RelationLinkIdKey");

            // The connection is closed before the file is deleted so the file is not held open by
            // the context.
            var dbPath = SqlitePlatform.GetDbPath(DatabaseNames.TrackerDbName);
            var dbContext = DependencyContainer.Current.Resolve<DbContextBase>();
            dbContext.CloseConnection();

            // The timer stays off from before the delete until the new main page is built, then is
            // turned back on.
            App.DisableTimer();

            FileSystemHelper.DeleteFile(dbPath);

            // переходим на главную страницу
            Xamarin.Forms.Application.Current.MainPage = await MainPageFactory.GetMainPageAsync();
            App.EnableTimer();
        }

        // Reached whether or not the user confirmed, so input is always released.
        InputTransparent = false;
    }

    private async Task OnSaveToDevice()
    {
        if (InputTransparent)
            return;

        ShowAnimation();

        try
        {
            // Earlier export copies with the backup extension are removed from both folders so they
            // do not pile up.
            FileSystemHelper.ClearFolderByExtension(FileSystem.CacheDirectory, OtherConstant.BackupExtension);
            FileSystemHelper.ClearFolderByExtension(FileSystem.AppDataDirectory, OtherConstant.BackupExtension);

            // Stays true unless an Android user picks downloads; choosing the other option or
            // dismissing the menu falls through to the share sheet.
            var needCommonShareDialog = true;
            if (DeviceHelper.IsAndroid)
            {
                var answer = await PopupManager.ShowContextMenu(
                    new ContextMenuPopupConfig(LocalizedResources.SaveFile)
                    {
                        Items =
                        {
                            new ContextMenuSelectableItem(LocalizedResources.SaveFile_InDownloads),
                            new ContextMenuSelectableItem(LocalizedResources.AnotherOption)
                        }
                    });

                if (answer == LocalizedResources.SaveFile_InDownloads)
                {
                    needCommonShareDialog = false;

                    // The live database file is read as bytes and written to downloads under the
                    // backup file name.
                    var dbInBytes = await SqlitePlatform.GetDbBytes(DatabaseNames.TrackerDbName);
                    await FileHelper.SaveFileInDroidAsync(dbInBytes, FileSystemHelper.BackupFileName);
                }
            }

            if (needCommonShareDialog)
            {
                // The share sheet needs a file path, so a copy of the database is written into the
                // cache folder and its path returned.
                var dbCopyFilePath =
                    await BackupHelper.SaveDbAsBytesAsync(FileSystem.CacheDirectory, FileSystemHelper.BackupFileName);

                var request = new ShareFileRequest
                {
                    Title = LocalizedResources.AppTitle,
                    File = new ShareFile(dbCopyFilePath)
                };
                await Share.RequestAsync(request);
            }
        }
        finally
        {
            // Reached even when saving or sharing throws, so the page takes input again.
            HideAnimation();
        }
    }

    private async Task OnSelectFromDevice()
    {
        if (InputTransparent)
            return;

        ShowAnimation();

        var hasPermission = await PermissionHelper.CheckAndRequestReadStorageAsync();
        if (hasPermission)
        {
            // Widgets are stopped only when one of the two notification preferences is on; the
            // finally block restarts them under the same test.
            if (WidgetPreferences.IsCustomNotificationEnabled || WidgetPreferences.Widget_IsEventsNotificationEnabled)
                EventAggregator.SendMessage(new AndroidWidgetStopMessage());

            // Snapshot taken before the connection is closed; if anything in the try block throws,
            // the catch writes these bytes back to the database path.
            var currentDbInBytes = await SqlitePlatform.GetDbBytes(DatabaseNames.TrackerDbName);
            var dbContext = DependencyContainer.Current.Resolve<DbContextBase>();
            dbContext.CloseConnection();
            App.DisableTimer();
            try
            {
                // Null when the user cancels the picker; then only the finally block runs.
                var fileData = await FilePicker.PickAsync();
                if (fileData is not null)
                {
                    var extension = Path.GetExtension(fileData.FileName);
                    // GetExtension keeps the dot and returns an empty string for a name without
                    // one, so such files get the extension error; Contains means the extension
                    // only has to include the constant.
                    if (extension?.Contains(OtherConstant.BackupExtension) != true)
                    {
                        await PopupManager.ShowErrorAsync(LocalizedResources.Backup_Error_LoadCopyExtension);
                    }
                    else
                    {
                        var answer = await PopupManager.ShowConfirmationAsync(
                            LocalizedResources.Warning,
                            LocalizedResources.Backup_Restore_Confirmation);
                        if (answer)
                        {
                            // The stream is disposed when this block ends; the whole file is read
                            // into memory because LoadAsync takes bytes, not a stream.
                            await using var fileStream = await fileData.OpenReadAsync();
                            var fileBytes = await StreamHelper.GetByteArrayFromStreamAsync(fileStream);

                            await _backupFacade.LoadAsync(fileBytes);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The connection is closed again before the snapshot overwrites the file, so the
                // file is not in use while it is written.
                dbContext.CloseConnection();
                await File.WriteAllBytesAsync(
                    SqlitePlatform.GetDbPath(DatabaseNames.TrackerDbName),
                    currentDbInBytes);
                LogService.Current.Error(ex);
                await PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);
            }
            finally
            {
                // Runs after success, failure or a cancelled pick, so widgets and the timer always
                // resume.
                if (WidgetPreferences.IsCustomNotificationEnabled || WidgetPreferences.Widget_IsEventsNotificationEnabled)
                    EventAggregator.SendMessage(new AndroidWidgetStartMessage());
                App.EnableTimer();
            }
        }
        else
            await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.ReadStorage_Permission);

        // Reached after both the permission and no-permission branches.
        HideAnimation();
    }

    private async Task OnBackupTap(LocalBackupCellItem? cellItem)
    {
        // Checked before InputTransparent is set, so a null tap leaves the page state untouched.
        if (cellItem is null)
            return;

        if (InputTransparent)
            return;

        InputTransparent = true;

        var answer = await PopupManager.ShowContextMenu(
            new ContextMenuPopupConfig(string.Empty)
            {
                Items =
                {
                    new ContextMenuSelectableItem(LocalizedResources.Restore_Verb),
                    new ContextMenuSelectableItem(LocalizedResources.Remove_Verb, true)
                }
            });

        if (answer == LocalizedResources.Restore_Verb)
        {
            var isConfirmed = await PopupManager.ShowConfirmationAsync(
                LocalizedResources.Warning,
                LocalizedResources.Backup_Restore_Confirmation);
            if (isConfirmed)
            {
                // Snapshot taken before the connection is closed; if anything in the try block throws,
                // the catch writes these bytes back to the database path.
                var currentDbInBytes = await SqlitePlatform.GetDbBytes(DatabaseNames.TrackerDbName);

                if (WidgetPreferences.IsCustomNotificationEnabled || WidgetPreferences.Widget_IsEventsNotificationEnabled)
                    EventAggregator.SendMessage(new AndroidWidgetStopMessage());

                App.DisableTimer();

                var dbContext = DependencyContainer.Current.Resolve<DbContextBase>();
                try
                {
                    // The backup is read from its stored path before the connection is closed;
                    // LoadAsync then receives the bytes.
                    var fileBytes = await File.ReadAllBytesAsync(cellItem.FilePath);

                    dbContext.CloseConnection();

                    await _backupFacade.LoadAsync(fileBytes);
                }
                catch (Exception ex)
                {
                    dbContext.CloseConnection();
                    await File.WriteAllBytesAsync(
                        SqlitePlatform.GetDbPath(DatabaseNames.TrackerDbName),
                        currentDbInBytes);
                    LogService.Current.Error(ex);
                    await PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);
                }
                finally
                {
                    if (WidgetPreferences.IsCustomNotificationEnabled || WidgetPreferences.Widget_IsEventsNotificationEnabled)
                        EventAggregator.SendMessage(new AndroidWidgetStartMessage());
                    App.EnableTimer();
                }
            }
        }
        else if (answer == LocalizedResources.Remove_Verb)
        {
            // The file is deleted first, then the cell removed; HasBackups is computed, so its
            // change is raised by hand.
            FileSystemHelper.DeleteFile(cellItem.FilePath);
            Backups.Remove(cellItem);
            OnPropertyChanged(nameof(HasBackups));
        }

        InputTransparent = false;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Computed from Backups with no change notice of its own; every place that changes Backups
    /// raises OnPropertyChanged for it.
    /// </summary>
    public bool HasBackups => Backups.Any();

    private void Init()
    {
        var allBackups = new List<LocalBackupCellItem>();
        // Backups come from two folders and are merged into one list before sorting.
        var newAppBackups = FileSystemHelper.GetFiles(Folders.InSyncBackups);
        foreach (var backup in newAppBackups)
        {
            var backupCell = new LocalBackupCellItem(backup);
            allBackups.Add(backupCell);
        }

        var oldBackups = FileSystemHelper.GetFiles(Folders.BeforeSyncBackups);
        foreach (var backup in oldBackups)
        {
            var backupCell = new LocalBackupCellItem(backup);
            allBackups.Add(backupCell);
        }

        foreach (var backup in allBackups)
        {
            backup.TapCommand = BackupTapCommand;
        }

        // Sorts across both folders by creation time: a file from the older folder created today
        // lists above one from the newer folder created yesterday.
        var sortedAllBackups = allBackups.OrderByDescending(x => x.Date);
        Backups.ReplaceRange(sortedAllBackups);

        OnPropertyChanged(nameof(HasBackups));
    }

    #endregion
}
