/*
 * Backs the signed-in part of the user profile page. It shows the login, whether a relation link
 * id is stored, and when data was last updated locally and on the server, and it runs the sync,
 * link-id and account commands. InitAsync loads these values from secure storage, sync preferences
 * and, when the server answers, a CheckData call. Commands that change stored keys or data call it
 * again so the widget reflects the new state. Logging out or deleting the account clears stored
 * credentials and switches the parent page back to its registration and login state through the
 * parent passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Services;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.Validation.UserProfile;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Models.Rest.Auth.ChangePassword.Request;
using BabySleepTracker.Models.Rest.Auth.Delete.Request;
using BabySleepTracker.Models.Rest.Sync.Request;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace BabySleepTracker.Features.UserProfile.ViewModels
{
    /// <summary>
    /// Виджет профиля пользователя
    /// </summary>
    public sealed class UserProfileWidgetViewModel : ViewModelBase
    {
        /// <summary>
        /// The owning page view model. It is used to reach the sibling registration and login
        /// widget and to switch the page state.
        /// </summary>
        private readonly UserProfileViewModel _parent;

        private string _login;
        private string _localLastUpdate;
        private string _serverLastUpdate;
        private bool _hasRelationId;

        /// <summary>
        /// Login and the relation flag are set first. Both date labels are built in locals and
        /// assigned together at the end, and each stays the localized NoData text when no date is
        /// available.
        /// </summary>
        public async Task InitAsync()
        {
            Login = await SecureStorageFacade.GetValue("LoginKey");

            HasRelationId = await SecureStorageFacade.HasKey("RelationLinkIdKey");

            string localUpdateString = LocalizedResources.NoData;
            string serverUpdateString = LocalizedResources.NoData;

            // The local stamp is a string in DateFormats.ddMMyyyy_HHmm, parsed with the invariant
            // culture. An empty, whitespace or mismatched value leaves NoData.
            if (!string.IsNullOrWhiteSpace(SyncPreferences.Sync_LastUpdate)
                && DateTime.TryParseExact(SyncPreferences.Sync_LastUpdate, DateFormats.ddMMyyyy_HHmm, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime localLastUpdate))
            {
                localUpdateString = GetLastUpdateString(localLastUpdate);
            }

            // If IsServerAlive(5) fails, no API call is made and the server label stays NoData.
            bool isServerAlive = await NetworkHelper.IsServerAlive(5);
            if (isServerAlive)
            {
                // The server date is looked up under this device's own link id, not the relation
                // id.
                string linkId = await RestConstHelper.GetLinkIdAsync();
                var checkDataRequest = new CheckDataRequest(linkId);
                var checkDataResult = await SyncApi.Current.CheckData(checkDataRequest);
                // DateTime.MinValue in a successful reply is treated the same as a failed call, so
                // NoData remains.
                if (checkDataResult.IsSuccess && checkDataResult.Content.LastDate != DateTime.MinValue)
                {
                    serverUpdateString = GetLastUpdateString(checkDataResult.Content.LastDate);
                }
            }

            LocalLastUpdate = localUpdateString;
            ServerLastUpdate = serverUpdateString;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so both facades are resolved from
        /// DependencyContainer as soon as the instance is created.
        /// </summary>
        private readonly IDataSyncFacade _dataSyncFacade = DependencyContainer.Current.Resolve<IDataSyncFacade>();
        private readonly IBackupFacade _backupFacade = DependencyContainer.Current.Resolve<IBackupFacade>();

        public UserProfileWidgetViewModel(UserProfileViewModel parent)
        {
            _parent = parent;
        }

        #region Public properties.

        public ICommand SyncCommand => CommandHelper.Create(OnSync);
        public ICommand ShareLinkIdCommand => CommandHelper.Create(OnShareLinkId);
        public ICommand AcceptLinkIdCommand => CommandHelper.Create(OnAcceptLinkId);
        public ICommand RemoveLinkIdCommand => CommandHelper.Create(OnRemoveLinkId);

        public ICommand ShowProfileMenuCommand => CommandHelper.Create(OnShowProfileMenu);

        #endregion

        #region Command handlers.

        /// <summary>
        /// Checks run in this order: reentrancy, free version, network. Then a sync backup is saved
        /// before anything is synced, the gathered keys are synced under this device's link id, and
        /// the date labels are refreshed.
        /// </summary>
        private async Task OnSync()
        {
            if (InputTransparent)
            {
                return;
            }

            if (AppFeatures.IsFreeVersion)
            {
                ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);
                return;
            }

            var isServerAlive = await NetworkHelper.IsServerAlive(5);
            if (!isServerAlive)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            // ShowAnimation sets the flag only after the free-version and network checks, so an
            // early return leaves it clear.
            ShowAnimation();

            //  Сделаем backup.
            await _backupFacade.SaveInSyncBackupAsync();

            var linkId = await RestConstHelper.GetLinkIdAsync();
            IReadOnlyList<string> syncKeys = SyncKeysHelper.GetKeys();
            await _dataSyncFacade.SyncAsync(linkId, syncKeys);
            // Clear is reached only after SyncAsync completes, so if it throws the gathered keys
            // are kept.
            SyncKeysHelper.Clear();

            // Queues ViewModelBase.NeedRefreshDataKey under each of these three page names.
            NavigationHelper.Add("SleepListPage", ViewModelBase.NeedRefreshDataKey);
            NavigationHelper.Add("EventListPage", ViewModelBase.NeedRefreshDataKey);
            NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);

            // The call goes through the parent's UserProfileWidgetViewModel property, so the dates
            // shown reflect the finished sync.
            await _parent.UserProfileWidgetViewModel.InitAsync();

            HideAnimation();
        }

        /// <summary>
        /// Shares this device's own id read from LinkIdKey, not the relation id. There is no
        /// network check, because only the clipboard and the system share sheet are used.
        /// </summary>
        private async Task OnShareLinkId()
        {
            if (InputTransparent)
            {
                return;
            }

            if (AppFeatures.IsFreeVersion)
            {
                ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);
                return;
            }

            InputTransparent = true;

            var actionSheetConfig = new ContextMenuPopupConfig(LocalizedResources.Sync_LinkId_Share);
            actionSheetConfig.Items.Add(new ContextMenuSelectableItem(LocalizedResources.CopyToClipboard, false));
            actionSheetConfig.Items.Add(new ContextMenuSelectableItem(LocalizedResources.AnotherOption, false));

            string linkId = await SecureStorageFacade.GetValue("LinkIdKey");
            string response = await PopupManager.ShowContextMenu(actionSheetConfig);

            // The menu returns the chosen item's text, so the branches compare it with the same
            // localized strings used to build the menu. Any other response does nothing.
            if (response == LocalizedResources.CopyToClipboard)
            {
                await Clipboard.SetTextAsync(linkId);
                ToastHelper.ShowInfo(LocalizedResources.Success);
            }
            else if (response == LocalizedResources.AnotherOption)
            {
                var request = new ShareTextRequest(linkId);
                await Share.RequestAsync(request);
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Links this device to another user's data. It prompts for their id, verifies it with
        /// CheckData, asks for confirmation, stores it, saves a sync backup and then
        /// force-downloads from that id.
        /// </summary>
        private async Task OnAcceptLinkId()
        {
            if (InputTransparent)
            {
                return;
            }

            if (AppFeatures.IsFreeVersion)
            {
                ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);
                return;
            }

            var isServerAlive = await NetworkHelper.IsServerAlive(5);
            if (!isServerAlive)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            InputTransparent = true;

            string relationId = await Application.Current.MainPage.DisplayPromptAsync(
                LocalizedResources.Sync_LinkId_Add,
                string.Empty,
                LocalizedResources.Save_Verb,
                LocalizedResources.Cancel_Verb);

            // A blank prompt, or a cancelled one that returns null, skips straight to clearing the
            // guard.
            if (!string.IsNullOrWhiteSpace(relationId))
            {
                var checkDataRequest = new CheckDataRequest(relationId);
                var checkDataResult = await SyncApi.Current.CheckData(checkDataRequest);

                if (checkDataResult.IsSuccess)
                {
                    var isConfirm = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Sync_LinkId_Accept_Confirmation);
                    if (isConfirm)
                    {
                        // The id is stored before the download. It stays saved even if
                        // ForceDownloadAsync reports failure, and the InitAsync below then shows
                        // HasRelationId as true.
                        await SecureStorageFacade.SetValue("RelationLinkIdKey", relationId);

                        //  Сделаем backup.
                        await _backupFacade.SaveInSyncBackupAsync();

                        var isSuccess = await _dataSyncFacade.ForceDownloadAsync(relationId, true);

                        // Sync keys are cleared, pages flagged and ChildSelectionFromListMessage
                        // sent only when the download succeeds.
                        if (isSuccess)
                        {
                            SyncKeysHelper.Clear();

                            NavigationHelper.Add("SleepListPage", ViewModelBase.NeedRefreshDataKey);
                            NavigationHelper.Add("EventListPage", ViewModelBase.NeedRefreshDataKey);
                            NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);
                            EventAggregator.SendMessage(new ChildSelectionFromListMessage());
                        }

                        // This runs whether or not the download succeeded, so login, relation flag
                        // and dates are reloaded either way.
                        await InitAsync();
                    }
                }
                else
                {
                    // Any failed CheckData result, whatever its cause, ends in this same error
                    // popup.
                    await PopupManager.ShowErrorAsync("Пользователь с таким кодом не обнаружен");
                }
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Deletes only the locally stored relation id, after confirmation. There is no network
        /// check and no server call.
        /// </summary>
        private async Task OnRemoveLinkId()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            bool isConfirm = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Sync_LinkId_Delete_Confirmation);

            if (isConfirm)
            {
                SecureStorageFacade.ClearValue("RelationLinkIdKey");

                await InitAsync();
            }

            InputTransparent = false;
        }

        /// <summary>
        /// The menu is titled with the stored login. Delete account sits in SecondaryItems, with
        /// true passed where the other two items pass false.
        /// </summary>
        private async Task OnShowProfileMenu()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var login = await SecureStorageFacade.GetValue("LoginKey");

            var actionSheetConfig = new ContextMenuPopupConfig(login)
            {
                Items = { new ContextMenuSelectableItem(LocalizedResources.Auth_ChangePassword, false),
                          new ContextMenuSelectableItem(LocalizedResources.Auth_LogOut, false) },
                SecondaryItems = { new ContextMenuSelectableItem(LocalizedResources.Auth_DeleteAccount, true) }
            };

            string response = await PopupManager.ShowContextMenu(actionSheetConfig);

            if (response == LocalizedResources.Auth_ChangePassword)
            {
                await ChangePasswordImpl();
            }
            else if (response == LocalizedResources.Auth_LogOut)
            {
                await LogoutImpl();
            }
            else if (response == LocalizedResources.Auth_DeleteAccount)
            {
                await DeleteProfileImpl();
            }

            // The guard stays set through the whole chosen action, including its own prompts and
            // confirmations, and is cleared only here.
            InputTransparent = false;
        }

        #endregion

        #region Public properties.

        public string Login
        {
            get => _login;
            private set => SetProperty(ref _login, value);
        }

        public string LocalLastUpdate
        {
            get => _localLastUpdate;
            set => SetProperty(ref _localLastUpdate, value);
        }

        public string ServerLastUpdate
        {
            get => _serverLastUpdate;
            set => SetProperty(ref _serverLastUpdate, value);
        }

        /// <summary>
        /// Reflects whether RelationLinkIdKey existed in secure storage at the last InitAsync.
        /// </summary>
        public bool HasRelationId
        {
            get => _hasRelationId;
            private set => SetProperty(ref _hasRelationId, value);
        }

        #endregion

        #region Private methods.

        /// <summary>
        /// Prompts for a new password, trims and validates it, sends it to AuthApi, and on success
        /// stores it locally.
        /// </summary>
        private async Task ChangePasswordImpl()
        {
            string newPassword = await Application.Current.MainPage.DisplayPromptAsync(
                LocalizedResources.Auth_ChangePassword_Title,
                string.Empty,
                LocalizedResources.Ok,
                LocalizedResources.Cancel_Verb,
                LocalizedResources.Auth_ChangePassword_Hint);

            // A cancelled or blank prompt returns without any message or animation.
            if (!string.IsNullOrWhiteSpace(newPassword))
            {
                // Trimming comes before validation, so surrounding spaces neither fail the rule
                // nor reach the server: " abc123 " is checked and sent as "abc123".
                newPassword = newPassword.Trim();
                if (!new PasswordValidationRule().IsValid(newPassword))
                {
                    ToastHelper.ShowWarning(LocalizedResources.Auth_Validation_Password_0);
                    // This return comes before ShowAnimation, so no HideAnimation is needed on
                    // this path.
                    return;
                }

                ShowAnimation();

                var request = new ChangePasswordRequest
                {
                    NewPassword = newPassword
                };

                var result = await AuthApi.Current.ChangePassword(request);

                if (result.IsSuccess)
                {
                    ToastHelper.ShowSuccess(LocalizedResources.Success);

                    // The stored copy changes only after the server accepts it. DeleteProfileImpl
                    // later sends this stored value as the password.
                    await SecureStorageFacade.SetValue("PasswordKey", newPassword);
                }
                else
                {
                    ToastHelper.ShowWarning(ErrorsLocalizationHelper.GetApiError(result.Error.ErrorCode));
                }

                HideAnimation();
            }
        }

        /// <summary>
        /// After confirmation, clears the password, token, link id and relation id but keeps
        /// LoginKey. That login is read back to prefill the login field, and the password field is
        /// emptied.
        /// </summary>
        private async Task LogoutImpl()
        {
            var isConfirm = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Auth_Logout_Confirmation);

            if (isConfirm)
            {
                SecureStorageFacade.ClearValue("PasswordKey");
                SecureStorageFacade.ClearValue("TokenKey");
                SecureStorageFacade.ClearValue("LinkIdKey");
                SecureStorageFacade.ClearValue("RelationLinkIdKey");

                _parent.RegistrationAndLoginWidgetViewModel.LoginInput = await SecureStorageFacade.GetValue("LoginKey");
                _parent.RegistrationAndLoginWidgetViewModel.PasswordInput = string.Empty;

                SyncPreferences.Sync_IsFirstSyncFired = false;
                // Switching the parent state hands the page over to the registration and login
                // widget.
                _parent.State = UserProfilePageStateEnum.RegistrationAndLogin;
            }
        }

        /// <summary>
        /// The network is checked before anything else. After confirmation, the stored login and
        /// password are sent to AuthApi.Delete. On success all five keys are cleared, LoginKey
        /// included, and both input fields are emptied, whereas logout prefills the login.
        /// </summary>
        private async Task DeleteProfileImpl()
        {
            var isServerAlive = await NetworkHelper.IsServerAlive(5);
            if (!isServerAlive)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            // The animation is shown before the confirmation popup and hidden at the end of the
            // method, whether the user declines, the call fails or it succeeds.
            ShowAnimation();

            var isConfirm = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Auth_DeleteAccount_Confirmation);

            if (isConfirm)
            {
                var request = new DeleteRequest
                {
                    Login = await SecureStorageFacade.GetValue("LoginKey"),
                    Password = await SecureStorageFacade.GetValue("PasswordKey")
                };

                var result = await AuthApi.Current.Delete(request);

                if (result.IsSuccess)
                {
                    ToastHelper.ShowSuccess(LocalizedResources.Auth_DeleteAccount_Success);

                    SecureStorageFacade.ClearValue("LoginKey");
                    SecureStorageFacade.ClearValue("PasswordKey");
                    SecureStorageFacade.ClearValue("TokenKey");
                    SecureStorageFacade.ClearValue("LinkIdKey");
                    SecureStorageFacade.ClearValue("RelationLinkIdKey");
                                        
                    _parent.RegistrationAndLoginWidgetViewModel.LoginInput = string.Empty;
                    _parent.RegistrationAndLoginWidgetViewModel.PasswordInput = string.Empty;

                    SyncPreferences.Sync_IsFirstSyncFired = false;
                    _parent.State = UserProfilePageStateEnum.RegistrationAndLogin;
                }
                else
                {
                    // On failure no stored keys are touched and the page state stays as it is.
                    await PopupManager.ShowErrorAsync(ErrorsLocalizationHelper.GetApiError(result.Error.ErrorCode));
                }
            }

            HideAnimation();
        }

        /// <summary>
        /// Used for both the local and the server stamp. The date is converted with
        /// TimeZoneHelper.SelectedOffset, then the full date text and the time text are joined with
        /// one space.
        /// </summary>
        private static string GetLastUpdateString(DateTime date)
        {
            DateTime localDateTime = TimeZoneHelper.DateToLocal(date, TimeZoneHelper.SelectedOffset);

            return $"{I18nHelper.DateFull(localDateTime)} {I18nHelper.Time(localDateTime)}";
        }

        #endregion
    }
}
