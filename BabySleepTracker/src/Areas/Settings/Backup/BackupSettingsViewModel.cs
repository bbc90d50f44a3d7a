/*
 * Drives the backup settings screen: it saves and restores the tracker database locally or through
 * the cloud, and switches auto backup on and off. Cloud work goes through the event aggregator.
 * Requests are sent as messages, and the replies arrive in HideAnimation and OnLoadFromCloud,
 * which the constructor subscribes. Each command handler returns at once while InputTransparent is
 * set. A local restore closes the database connection and keeps the current database bytes in
 * memory, so it can write them back if loading fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Areas.Settings.Backup.Items;
using BabySleepTracker.Const;
using BabySleepTracker.Data;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Messages.Backup;
using BabySleepTracker.Models.Messages.iCloud;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;

namespace BabySleepTracker.Areas.Settings.Backup
{
    public sealed class BackupSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved in the constructor and used only by the local restore, which passes it the
        /// picked file's bytes and the db context.
        /// </summary>
        private readonly IBackupFacade _backupFacade;
        
        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // On iOS the cloud backup list is requested every time the page appears, and the reply
            // is handled by OnLoadFromCloud.
            if (DeviceHelper.IsIos)
                EventAggregator.SendMessage(new GetBackupListFromCloudRequestMessage());
            return base.OnAppearingAsync(navParameters);
        }
        
        public override void OnCleanup()
        {
            if (DeviceHelper.IsIos)
            {
                EventAggregator.Unsubscribe<CloudOperationResponseMessage>(this);
                EventAggregator.Unsubscribe<GetBackupListFromCloudResponseMessage>(this);
            }
            base.OnCleanup();
        }
        /// <summary>
        /// Holds at most one item, the newest cloud backup, and is filled only by OnLoadFromCloud.
        /// </summary>
        public ObservableRangeCollection<CloudBackupCellItem> CloudItems { get; } = new ObservableRangeCollection<CloudBackupCellItem>();


        public BackupSettingsViewModel()
        {
            _backupFacade = DependencyContainer.Current.Resolve<IBackupFacade>();
            // Any cloud operation reply hides the busy animation that OnSaveCloudBackup started.
            EventAggregator.Subscribe<CloudOperationResponseMessage>(this, HideAnimation);
            EventAggregator.Subscribe<GetBackupListFromCloudResponseMessage>(this, OnLoadFromCloud);
        }

        /// <summary>
        /// Expression-bodied, so each read of the property creates a new command.
        /// </summary>
        public ICommand SaveLocalBackupCommand => CommandHelper.Create(OnSaveLocalBackup);

        public ICommand LoadLocalBackupCommand => CommandHelper.Create(OnLoadLocalBackup);

        public ICommand SaveCloudBackupCommand => CommandHelper.Create(OnSaveCloudBackup);

        /// <summary>
        /// Not bound directly; OnLoadFromCloud assigns it to each cloud cell's TapCommand.
        /// </summary>
        private ICommand ShowCloudBackupMenuCommand => CommandHelper.Create<CloudBackupCellItem>(OnShowCloudBackupMenu);

        private async Task OnShowCloudBackupMenu(CloudBackupCellItem item)
        {
            if (item is null)
                return;
            // Blocks a second tap while the confirmation is open; the flag is cleared afterwards
            // whatever the answer.
            if (InputTransparent)
                return;
            InputTransparent = true;
            
            if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Backup_Restore_Confirmation))
            {
                // Restoring is requested by the item's cloud index, and no busy animation is shown
                // for it here.
                EventAggregator.SendMessage(new LoadBackupFromCloudRequestMessage(item.IndexInCloud));
            }
            InputTransparent = false;
        }

        private async Task OnSaveCloudBackup()
        {
            if (InputTransparent)
                return;
            
            // The animation stays up until a CloudOperationResponseMessage arrives, because the
            // upload finishes elsewhere; it is hidden here only when the bytes could not be read.
            ShowAnimation();
            
            byte[] data = null;
            try
            {
                // A read failure is logged and leaves data null, which leads to the error popup
                // below.
                data = await SqlitePlatform.GetDbBytes(DatabaseNames.TrackerDbName);
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);
                
            }
            if (data != null)
                EventAggregator.SendMessage(new SaveBackupToCloudRequestMessage(data));
            else
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);
                HideAnimation();
            }
        }

        private async Task OnSaveLocalBackup()
        {
            if (InputTransparent)
                return;
            
            ShowAnimation();
            
            try
            {
            // Deletes earlier files with the backup extension from the cache and app data folders
            // before a new copy is written.
            FileHelper.ClearFolderByExtension(FileSystem.CacheDirectory, OtherConstant.BackupExtension);
            FileHelper.ClearFolderByExtension(FileSystem.AppDataDirectory, OtherConstant.BackupExtension);
            bool needCommonShareDialog = true;
            if (DeviceHelper.IsAndroid)
            {
                // On Android the user chooses Downloads or another target. Any result other than
                // the Downloads entry keeps needCommonShareDialog true and falls through to the
                // share sheet.
                var saveFileAction = await PopupManager.ShowActionSheetAsync(new ContextMenuPopupConfig(LocalizedResources.SaveFile)
                {
                    Items =
                    {
                       new ContextMenuSelectableItem(LocalizedResources.SaveFile_InDownloads),
                       new ContextMenuSelectableItem(LocalizedResources.SaveFile_Other)
                    }
                });
                if (saveFileAction == LocalizedResources.SaveFile_InDownloads)
                {
                    needCommonShareDialog = false;
                    // Writes the current database bytes straight to Downloads under a generated
                    // backup name, without showing the share sheet.
                    await FileHelper.SaveFileInDroidAsync(
                        await SqlitePlatform.GetDbBytes(DatabaseNames.TrackerDbName),
                        FileHelper.GetBackupFileName());
                }
            }
            if (needCommonShareDialog)
            {
                // Copies the database file into the cache under the backup file name, so the
                // shared file carries that name and not the database's own.
                string pathToFile = Path.Combine(FileSystem.CacheDirectory, FileHelper.GetBackupFileName());
                var f = await File.ReadAllBytesAsync(SqlitePlatform.GetDbPath(DatabaseNames.TrackerDbName));
                await File.WriteAllBytesAsync(pathToFile, f);
                await Share.RequestAsync(new ShareFileRequest
                {
                    Title = LocalizedResources.Common_AppTitle,
                    File = new ShareFile(pathToFile)
                });
            }
            }
            finally
            {
                // The animation is hidden even if saving or sharing throws; the exception still
                // reaches the caller.
                HideAnimation();
            }
        }

        private async Task OnLoadLocalBackup()
        {
            if (InputTransparent)
                return;
            
            ShowAnimation();
            // Without read storage permission only the permission popup is shown.
            if (await PermissionHelper.CheckAndRequestReadStorageAsync())
            {
                // Widget notifications are stopped while the database is replaced, and they are
                // restarted in finally under the same settings check.
                if (WidgetSettings.IsCustomNotificationEnabled || WidgetSettings.Widget_IsEventsNotificationEnabled)
                    EventAggregator.SendMessage(new AndroidWidgetStopMessage());
                // A snapshot taken before the connection closes; the catch block writes it back
                // over the database file if loading fails.
                var currentDbInBytes = await SqlitePlatform.GetDbBytes(DatabaseNames.TrackerDbName);
                var dbContext = DependencyContainer.Current.Resolve<DbContextBase>();
                dbContext.CloseConnection();
                try
                {
                    var fileData = await FilePicker.PickAsync();
                    if (fileData is {})
                    {
                        var extension = Path.GetExtension(fileData.FileName);
                        // This is a substring test, so any extension that contains
                        // OtherConstant.BackupExtension is accepted.
                        if (extension is null || !extension.Contains(OtherConstant.BackupExtension))
                        {
                            await PopupManager.ShowErrorAsync(LocalizedResources.Backup_Error_LoadCopyExtension);
                        }
                        else
                        {
                            if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Backup_Restore_Confirmation))
                            {
                                // The stream is disposed asynchronously once LoadAsync has
                                // finished.
                                await using Stream fileStream = await fileData.OpenReadAsync();
                                await _backupFacade.LoadAsync(await StreamHelper.GetByteArrayFromStreamAsync(fileStream), dbContext);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Rolls back by closing the connection again, then overwriting the database
                    // file with the snapshot, before logging and showing the error.
                    dbContext.CloseConnection();
                    await File.WriteAllBytesAsync(SqlitePlatform.GetDbPath(DatabaseNames.TrackerDbName), currentDbInBytes);
                    LogService.Current.Error(ex);
                    await PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);
                }
                finally
                {
                    if (WidgetSettings.IsCustomNotificationEnabled ||
                        WidgetSettings.Widget_IsEventsNotificationEnabled)
                        EventAggregator.SendMessage(new AndroidWidgetStartMessage());
                }
            }
            else
            {
                await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.ReadStorage_Permission);
            }
            // Reached after both permission branches.
            HideAnimation();
        }

        /// <summary>
        /// The null-forgiving IosConfig access is evaluated only on iOS, because &amp;&amp;
        /// short-circuits.
        /// </summary>
        public bool HasICloud => DeviceHelper.IsIos && App.IosConfig!.HasICloud;

        //local backup settings
        public bool IsAutoBackupEnabled
        {
            get => BackupSettings.BackupSettings_IsAutoBackupEnabled;
            set
            {
                // On iOS the requested value is ignored and the setting is forced on. The change
                // notification makes a bound switch flip back.
                if (DeviceHelper.IsIos)
                {
                    BackupSettings.BackupSettings_IsAutoBackupEnabled = true;
                    OnPropertyChanged(nameof(IsAutoBackupEnabled));
                    return;
                }
                // Only reacts when the value differs. The stored setting is changed later, after
                // the permission check runs fire-and-forget, so the setter returns at once.
                if (BackupSettings.BackupSettings_IsAutoBackupEnabled != value)
                    CheckWriteStoragePermissionsAsync().FireAndForget();
            }
        }


        private async Task CheckWriteStoragePermissionsAsync()
        {
            // Flips the stored value and does not look at the requested one. Off becomes on only
            // when write permission is granted, and otherwise stays off with a popup. On becomes
            // off without asking.
            if (!BackupSettings.BackupSettings_IsAutoBackupEnabled)
            {
                if (await PermissionHelper.CheckAndRequestWriteStorageAsync())
                {
                    BackupSettings.BackupSettings_IsAutoBackupEnabled = true;
                }
                else
                {
                    BackupSettings.BackupSettings_IsAutoBackupEnabled = false;
                    await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.WriteStorage_Permission);
                }
            }
            else
            {
                BackupSettings.BackupSettings_IsAutoBackupEnabled = false;
            }
            // Raised in every branch, so a bound switch matches the stored value even after a
            // denial; the message then announces the change.
            OnPropertyChanged(nameof(IsAutoBackupEnabled));
            EventAggregator.SendMessage(new LocalBackupSettingsChangeMessage());
        }

        private void OnLoadFromCloud(GetBackupListFromCloudResponseMessage message)
        {
            var newValue = new List<CloudBackupCellItem>();
            // A null or empty list leaves newValue empty, which clears CloudItems.
            if (message.Value is not null && message.Value.Any())
            {
                // Only the backup with the latest Date is kept; for example, of three backups only
                // the newest is shown.
                newValue.Add(message.Value.OrderByDescending(x => x.Date).First());
            }
            foreach (var item in newValue)
                item.TapCommand = ShowCloudBackupMenuCommand;
            UiListHelper.SetFirstAndLast(newValue);
            // Swaps the whole collection contents in one call.
            CloudItems.ReplaceRange(newValue);
        }
    }
}
