/*
 * View model for the user profile screen, which switches between a signed-in profile view and a
 * registration/login view held in two child widget view models. On first appearance, or when asked
 * to refresh, the stored token picks the state. Every State assignment broadcasts a toolbar
 * message that the page uses to rebuild its toolbar. The private password-change, logout and
 * delete flows edit secure-storage keys and the child inputs, then set State.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Resources;
using BabySleepTracker.Infrastructure.Rest.Services;
using BabySleepTracker.Models.Rest.Auth.ChangePassword.Request;
using BabySleepTracker.Models.Rest.Auth.Delete.Request;
using BabySleepTracker.Features.UserProfile.ViewModels;
using BabySleepTracker.Infrastructure.Preferences;   
using BabySleepTracker.Infrastructure.Validation.UserProfile;
using BabySleepTracker.Models.Common.EventAggregator;

namespace BabySleepTracker.Features.UserProfile
{
    public sealed class UserProfileViewModel : ViewModelBase
    {
        private UserProfilePageStateEnum _state;

        #region -- Overrides --

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Skips all work on later appearances unless the navigation parameters carry
            // NeedRefreshDataKey.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                ShowAnimation();

                var token = await SecureStorageFacade.GetValue("TokenKey");

                // A token that is missing, empty or only whitespace counts as signed out.
                if (!string.IsNullOrWhiteSpace(token))
                {
                    State = UserProfilePageStateEnum.UserProfile;

                    await UserProfileWidgetViewModel.InitAsync();
                }
                else
                {
                    await RegistrationAndLoginWidgetViewModel.InitAsync();

                    State = UserProfilePageStateEnum.RegistrationAndLogin;
                }

                HideAnimation();

                // Set last, so if an awaited step throws the flag stays false and the next
                // appearance runs initialization again.
                IsInitCompleted = true;
            }
        }

        #endregion

        #region -- Ctor --

        public UserProfileViewModel()
        {
            // Both children get this instance as their parent and exist for the view model's whole
            // lifetime; the getter-only properties cannot be replaced.
            RegistrationAndLoginWidgetViewModel = new RegistrationAndLoginWidgetViewModel(this);
            UserProfileWidgetViewModel = new UserProfileWidgetViewModel(this);
        }

        #endregion

        #region -- Public properties --

        /// <summary>
        /// Expression-bodied, so each read of the property creates a new command object.
        /// </summary>
        public ICommand ChangeStateCommand => CommandHelper.Create<UserProfilePageStateEnum>(OnChangeState);

        public ICommand GoToSettings => CommandHelper.Create(() => NavigateTo("SyncSettingsPage"));

        public UserProfilePageStateEnum State
        {
            get => _state;
            set
            {
                SetProperty(ref _state, value);
                // Sent on every assignment, even when SetProperty finds the value unchanged, so
                // the page's toolbar is rebuilt each time.
                EventAggregator.SendMessage(new UserProfileUpdateToolbarMessage());
            }
        }

        public RegistrationAndLoginWidgetViewModel RegistrationAndLoginWidgetViewModel { get; }

        public UserProfileWidgetViewModel UserProfileWidgetViewModel { get; }

        #endregion

        #region -- Private helpers --

        private void OnChangeState(UserProfilePageStateEnum state)
        {
            State = state;
        }

        private async Task ChangePasswordImpl()
        {
            var newPassword = await Application.Current.MainPage.DisplayPromptAsync(LocalizedResources.Auth_ChangePassword_Title,
                                                                                    string.Empty,
                                                                                    LocalizedResources.Ok,
                                                                                    LocalizedResources.Cancel_Verb,
                                                                                    LocalizedResources.Auth_ChangePassword_Hint);

            // A cancelled prompt returns null, which this check treats the same as blank input.
            if (!string.IsNullOrWhiteSpace(newPassword))
            {
                // The trimmed value is both validated and stored, so "  abc1  " is checked and
                // saved as "abc1".
                newPassword = newPassword.Trim();

                var passwordValidationRule = new PasswordValidationRule();

                if (!passwordValidationRule.IsValid(newPassword))
                {
                    ToastHelper.ShowWarning(LocalizedResources.Auth_Validation_Password_0);
                }
                else
                {
                    ShowAnimation();

                    var request = new ChangePasswordRequest { NewPassword = newPassword };

                    var result = await AuthApi.Current.ChangePassword(request);

                    if (result.IsSuccess)
                    {
                        ToastHelper.ShowSuccess(LocalizedResources.Success);

                        // The password is saved only after the server accepts it, keeping the
                        // stored copy equal to the one DeleteProfileImpl later sends.
                        await SecureStorageFacade.SetValue("PasswordKey", newPassword);
                    }
                    else
                    {
                        ToastHelper.ShowWarning(ErrorsLocalizationHelper.GetApiError(result.Error.ErrorCode));
                    }

                    HideAnimation();
                }
            }
        }

        private async Task LogoutImpl()
        {
            var isConfirm = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Auth_Logout_Confirmation);

            if (isConfirm)
            {
                // LoginKey is kept, so the login field can be pre-filled below; the password field
                // is cleared.
                SecureStorageFacade.ClearValue("PasswordKey");
                SecureStorageFacade.ClearValue("TokenKey");
                SecureStorageFacade.ClearValue("LinkIdKey");
                SecureStorageFacade.ClearValue("RelationLinkIdKey");

                RegistrationAndLoginWidgetViewModel.LoginInput = await SecureStorageFacade.GetValue("LoginKey");
                RegistrationAndLoginWidgetViewModel.PasswordInput = string.Empty;

                // Resets the first-sync flag so the next signed-in session counts as its first
                // sync again.
                SyncPreferences.Sync_IsFirstSyncFired = false;

                // Done last so the toolbar message fires after the stored values and inputs are
                // updated.
                State = UserProfilePageStateEnum.RegistrationAndLogin;
            }
        }

        private async Task DeleteProfileImpl()
        {
            // The network is checked before the confirmation popup, so when the server cannot be
            // reached the user only sees a warning toast.
            var isNetworkAvailable = await NetworkHelper.IsServerAlive(5);

            if (!isNetworkAvailable)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            // The loading animation starts before the confirmation, and the single HideAnimation
            // at the end covers the cancel, success and failure paths.
            ShowAnimation();

            var isConfirm = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Auth_DeleteAccount_Confirmation);

            if (isConfirm)
            {
                // Credentials come from secure storage rather than from the input fields.
                var request = new DeleteRequest
                {
                    Login = await SecureStorageFacade.GetValue("LoginKey"),
                    Password = await SecureStorageFacade.GetValue("PasswordKey")
                };

                var result = await AuthApi.Current.Delete(request);

                if (result.IsSuccess)
                {
                    ToastHelper.ShowSuccess(LocalizedResources.Auth_DeleteAccount_Success);

                    // Unlike logout, LoginKey is removed too, so both login inputs end up empty.
                    SecureStorageFacade.ClearValue("LoginKey");
                    SecureStorageFacade.ClearValue("PasswordKey");
                    SecureStorageFacade.ClearValue("TokenKey");
                    SecureStorageFacade.ClearValue("LinkIdKey");
                    SecureStorageFacade.ClearValue("RelationLinkIdKey");

                    RegistrationAndLoginWidgetViewModel.LoginInput = string.Empty;
                    RegistrationAndLoginWidgetViewModel.PasswordInput = string.Empty;

                    SyncPreferences.Sync_IsFirstSyncFired = false;

                    State = UserProfilePageStateEnum.RegistrationAndLogin;
                }
                else
                {
                    // On failure every stored key and the current state stay as they were.
                    await PopupManager.ShowErrorAsync(ErrorsLocalizationHelper.GetApiError(result.Error.ErrorCode));
                }
            }

            HideAnimation();
        }

        #endregion        
    }
}
