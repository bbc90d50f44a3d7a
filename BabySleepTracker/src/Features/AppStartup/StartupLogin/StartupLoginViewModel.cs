/*
 * Backs a startup login screen with three paths: requesting a password reset for the entered
 * email, logging in and downloading the account's data, or skipping straight to the main page.
 * Each command returns at once while InputTransparent is true, so a repeat tap during a running
 * action does nothing. Reset and login check server reachability, validate input, then call the
 * auth API between ShowAnimation and HideAnimation. A successful login writes credentials, token
 * and link id to secure storage before a forced download, and whether local data then exists
 * decides the message shown before the main page is replaced.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Services;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Validation.UserProfile;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Rest.Auth.Login.Request;
using BabySleepTracker.Models.Rest.Auth.ResetPassword.Request;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.AppStartup.StartupLogin
{
    public sealed class StartupLoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved from the container when the view model is created; only the login path uses it,
        /// to force a download and then test for local data.
        /// </summary>
        private readonly IDataSyncFacade _dataSyncFacade = Infrastructure.DependencyContainer.Current.Resolve<IDataSyncFacade>();

        #region Bindings (public properties)

        private string _loginInput;
        public string LoginInput
        {
            get => _loginInput;
            set => SetProperty(ref _loginInput, value);
        }

        private string _password;
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        /// <summary>
        /// Starts true so the password field begins masked; ShowHidePasswordCommand flips it.
        /// </summary>
        private bool _isPassword = true;
        public bool IsPassword
        {
            get => _isPassword;
            set => SetProperty(ref _isPassword, value);
        }

        /// <summary>
        /// Rebuilt on every read, always holding one bold span at header size.
        /// </summary>
        public FormattedString TopText => new FormattedString
        {
            Spans =
            {
                SpanFactory.Primary(LocalizedResources.Startup_Login_Text_0, FontSizes.Header, FontAttributes.Bold)
            }
        };

        /// <summary>
        /// A new command object is created on each read of this property.
        /// </summary>
        public ICommand ResetPasswordCommand => CommandHelper.Create(OnReset);

        /// <summary>
        /// Checks run in a fixed order (busy, free version, email format, server reachability), and
        /// each failure shows a warning toast and returns before any request is sent. A successful
        /// response awaits an information popup; a failed one maps its error code to a localized
        /// warning.
        /// </summary>
        private async Task OnReset()
        {
            LogService.Current.Info(string.Empty);

            if (InputTransparent)
            {
                return;
            }

            if (AppFeatures.IsFreeVersion)
            {
                ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);
                return;
            }

            var emailValidation = new EmailValidationRule();
            if (!emailValidation.IsValid(LoginInput))
            {
                ToastHelper.ShowWarning(emailValidation.ErrorMessage);
                return;
            }

            if (!await NetworkHelper.IsServerAlive(5))
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            ShowAnimation();

            var request = new ResetPasswordRequest { Login = LoginInput };
            var response = await AuthApi.Current.ResetPassword(request, CancellationToken.None);
            if (response.IsSuccess)
            {
                await PopupManager.ShowInformationAsync(LocalizedResources.Success, LocalizedResources.Auth_ResetPassword_Success);
            }
            else
            {
                ToastHelper.ShowWarning(ErrorsLocalizationHelper.GetApiError(response.Error.ErrorCode));
            }

            HideAnimation();
        }

        public ICommand ShowHidePasswordCommand => CommandHelper.Create(OnShowHidePassword);

        private void OnShowHidePassword()
        {
            IsPassword = !IsPassword;
        }

        public ICommand LoginAndDownloadCommand => CommandHelper.Create(OnLoginAndDownload);

        /// <summary>
        /// Unlike reset, reachability is checked before validation, so an offline user sees the
        /// network warning even when the input is also invalid.
        /// </summary>
        private async Task OnLoginAndDownload()
        {
            if (InputTransparent)
            {
                return;
            }

            if (!await NetworkHelper.IsServerAlive(5))
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            // A null or whitespace message means both the email and password rules passed.
            var successValidation = GetValidationMessage();
            if (!string.IsNullOrWhiteSpace(successValidation))
            {
                ToastHelper.ShowWarning(successValidation);
                return;
            }

            ShowAnimation();

            var request = new LoginRequest { Login = LoginInput, Password = Password };
            var response = await AuthApi.Current.Login(request, CancellationToken.None);
            if (response.IsSuccess)
            {
                // Written only after a successful login, under these fixed key names; the token
                // and link id come from the response content.
                await SecureStorageFacade.SetValue("LoginKey", LoginInput);
                await SecureStorageFacade.SetValue("PasswordKey", Password);
                await SecureStorageFacade.SetValue("TokenKey", response.Content.Token);
                await SecureStorageFacade.SetValue("LinkIdKey", response.Content.LinkId);

                SyncPreferences.Sync_IsFirstSyncFired = true;
                await _dataSyncFacade.ForceDownloadAsync(response.Content.LinkId, false);

                // Both branches continue to the main page; only when data exists is the
                // start-algorithm flag set and a 2000 ms pause taken before navigating.
                if (_dataSyncFacade.HasAnyLocalData())
                {
                    ToastHelper.ShowSuccess(LocalizedResources.Success);
                    AppPreferences.IsStartAlgorithmFired = true;
                    await Task.Delay(2000);
                }
                else
                {
                    await PopupManager.ShowErrorAsync(LocalizedResources.Sync_Download_Error_Common);
                }

                // Runs whether or not the download produced local data, before the main page is
                // swapped in.
                SyncKeysHelper.Clear();
                Application.Current.MainPage = await MainPageFactory.GetMainPageAsync();
            }
            else
            {
                // On a failed login nothing is stored and the screen stays as it is.
                await PopupManager.ShowErrorAsync(ErrorsLocalizationHelper.GetApiError(response.Error.ErrorCode));
            }

            HideAnimation();
        }

        public ICommand SkipCommand => CommandHelper.Create(OnSkip);

        /// <summary>
        /// Sets InputTransparent itself around building the main page, so taps made while the page
        /// is built return early.
        /// </summary>
        private async Task OnSkip()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;
            Application.Current.MainPage = await MainPageFactory.GetMainPageAsync();
            InputTransparent = false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the message of the first failing rule. The email rule runs first, and the
        /// password rule runs only when the email passes; an empty string means both passed.
        /// </summary>
        private string GetValidationMessage()
        {
            var message = string.Empty;

            var emailValidation = new EmailValidationRule();
            if (!emailValidation.IsValid(LoginInput))
            {
                message = emailValidation.ErrorMessage;
            }

            if (string.IsNullOrWhiteSpace(message))
            {
                var passwordValidation = new PasswordValidationRule();
                if (!passwordValidation.IsValid(Password))
                {
                    message = passwordValidation.ErrorMessage;
                }
            }

            return message;
        }

        #endregion
    }
}
