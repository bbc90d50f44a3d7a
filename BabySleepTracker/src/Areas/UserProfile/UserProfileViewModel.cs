/*
 * Runs a profile page with three states: new user, existing user and logged-in user. On appearing
 * it picks the state from the values held in secure storage. Login, registration, logout and
 * account deletion each move it between states. Each child view model holds the form fields for
 * one state, and AuthApi requests are built from those fields. Successful calls store the login,
 * password and token under fixed keys, which later appearances and the delete request read back.
 * Each assignment to State sends a toolbar update message. The five action commands return early
 * while InputTransparent is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Settings.Auth;
using BabySleepTracker.Areas.UserProfile.ViewModels;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Resources;
using BabySleepTracker.Rest.ApiServices;
using BabySleepTracker.Rest.Infrastructure.Helpers;
using BabySleepTracker.Rest.Models;
using BabySleepTracker.Rest.Models.Api.Auth.Delete.Request;
using BabySleepTracker.Rest.Models.Api.Auth.Login.Request;
using BabySleepTracker.Rest.Models.Api.Auth.Login.Response;
using BabySleepTracker.Rest.Models.Api.Auth.Registration.Request;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.UserProfile;

public sealed class UserProfileViewModel : ViewModelBase
{
    /// <summary>
    /// Backing field for State; the shown code assigns it only inside the State setter, so the
    /// toolbar message goes out on every change.
    /// </summary>
    private AuthPageStateEnum _state;

    public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
    {
        // Setup runs on the first appearance, or when navigation passes NeedRefreshDataKey;
        // otherwise the current state and form values are kept.
        if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
        {
            ShowAnimation();

            // A stored token means logged in. A login with no token (as left by logout) means
            // existing user. Neither means new user.
            string token = await SecureStorageFacade.GetValue("TokenKey");
            if (!string.IsNullOrWhiteSpace(token))
            {
                State = AuthPageStateEnum.LoggedUser;
                await LoggedUserViewModel.InitAsync();
            }
            else
            {
                string login = await SecureStorageFacade.GetValue("LoginKey");
                if (!string.IsNullOrWhiteSpace(login))
                {
                    // On this path the child is initialised before State switches. The logged-in
                    // path above does the opposite.
                    await ExistedUserViewModel.InitAsync();
                    State = AuthPageStateEnum.ExistedUser;
                }
                else
                {
                    State = AuthPageStateEnum.NewUser;
                }
            }

            HideAnimation();

            // Reached only if no awaited call threw; after an exception the flag stays false, so
            // the next appearance runs setup again.
            IsInitCompleted = true;
        }
    }

    public AuthPageStateEnum State
    {
        get => _state;

        // The message is sent after SetProperty even when the value is unchanged, so reassigning
        // the same state still refreshes the toolbar.
        private set
        {
            SetProperty(ref _state, value);

            EventAggregator.SendMessage(new UserProfileUpdateToolbarMessage());
        }
    }

    /// <summary>
    /// The three children are created once and live as long as this view model; their fields
    /// persist across state switches, which is why later handlers overwrite them explicitly.
    /// </summary>
    public NewUserViewModel NewUserViewModel { get; } = new NewUserViewModel();
    public ExistedUserViewModel ExistedUserViewModel { get; } = new ExistedUserViewModel();
    public LoggedUserViewModel LoggedUserViewModel { get; } = new LoggedUserViewModel();

    /// <summary>
    /// Expression-bodied getters create a new command each time a binding reads the property.
    /// </summary>
    public ICommand CopyTokenCommand => CommandHelper.Create(OnCopyToken);
    public ICommand ChangeStateCommand => CommandHelper.Create<AuthPageStateEnum>(OnChangeState);
    public ICommand LoginCommand => CommandHelper.Create(OnLogin);
    public ICommand RegisterCommand => CommandHelper.Create(OnRegister);
    public ICommand LogoutCommand => CommandHelper.Create(OnLogout);
    public ICommand DeleteProfileCommand => CommandHelper.Create(OnDeleteProfile);

    private async Task OnCopyToken()
    {
        if (InputTransparent)
        {
            return;
        }

        InputTransparent = true;

        try
        {
            // Copies the device UUID from ICommonDependencyService to the clipboard. Any exception
            // becomes a "Failed" toast, so InputTransparent is always reset below.
            await Clipboard.SetTextAsync(DependencyService.Get<ICommonDependencyService>().DeviceUuid);

            ToastHelper.ShowInfo("Copied");
        }
        catch (Exception)
        {
            ToastHelper.ShowInfo("Failed");
        }

        InputTransparent = false;
    }

    /// <summary>
    /// Switches between forms directly, with no storage or network work.
    /// </summary>
    private void OnChangeState(AuthPageStateEnum state)
    {
        State = state;
    }

    private async Task OnLogin()
    {
        if (InputTransparent)
        {
            return;
        }

        // Validation runs before the connectivity check, so bad input gets a warning without
        // waiting on the network test.
        string validationMessage = ExistedUserViewModel.GetValidationMessage();
        if (!string.IsNullOrWhiteSpace(validationMessage))
        {
            ToastHelper.ShowWarning(validationMessage);

            return;
        }

        if (!await NetworkHelper.HasInternetAsync(5))
        {
            ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
            return;
        }

        ShowAnimation();

        var request = new LoginRequest
        {
            Login = ExistedUserViewModel.Login,
            Password = ExistedUserViewModel.Password
        };

        ApiResult<LoginResponse> response = await new AuthApi().Login(request);
        if (response.IsSuccess)
        {
            ToastHelper.ShowSuccess(LocalizedResources.Common_Success);
            // These three values are what OnAppearingAsync uses to pick the state and what
            // OnDeleteProfile sends with its request.
            await SecureStorageFacade.SetValue("LoginKey", ExistedUserViewModel.Login);
            await SecureStorageFacade.SetValue("PasswordKey", ExistedUserViewModel.Password);
            await SecureStorageFacade.SetValue("TokenKey", response.Content.Token);

            await LoggedUserViewModel.InitAsync();

            State = AuthPageStateEnum.LoggedUser;
        }
        else
        {
            // On failure the API error code is mapped to localized text for the popup, and storage
            // is left untouched.
            await PopupManager.ShowErrorAsync(ErrorsLocalizationHelper.GetApiError(response.Error.ErrorCode));
        }

        HideAnimation();
    }

    private async Task OnRegister()
    {
        if (InputTransparent)
        {
            return;
        }

        string validationMessage = NewUserViewModel.GetValidationMessage();
        if (!string.IsNullOrWhiteSpace(validationMessage))
        {
            ToastHelper.ShowWarning(validationMessage);

            return;
        }

        if (!await NetworkHelper.HasInternetAsync(5))
        {
            ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
            return;
        }

        ShowAnimation();

        var request = new RegistrationRequest
        {
            Login = NewUserViewModel.Login,
            Password = NewUserViewModel.Password
        };

        // A successful registration is followed by a login with the same credentials, because only
        // login returns a token.
        ApiResult<BabySleepTracker.Rest.Models.Api.Auth.Registration.Response.RegistrationResponse> response =
            await new AuthApi().Register(request);
        if (response.IsSuccess)
        {
            ToastHelper.ShowSuccess(LocalizedResources.Common_Success);

            var loginRequest = new LoginRequest
            {
                Login = NewUserViewModel.Login,
                Password = NewUserViewModel.Password
            };

            ApiResult<LoginResponse> loginResult = await new AuthApi().Login(loginRequest);
            if (loginResult.IsSuccess)
            {
                await SecureStorageFacade.SetValue("LoginKey", NewUserViewModel.Login);
                await SecureStorageFacade.SetValue("PasswordKey", NewUserViewModel.Password);
                await SecureStorageFacade.SetValue("TokenKey", loginResult.Content.Token);

                // Here State changes before LoggedUserViewModel is initialised, the reverse of
                // OnLogin.
                State = AuthPageStateEnum.LoggedUser;

                await LoggedUserViewModel.InitAsync();
            }
            else
            {
                // Registration succeeded but login did not: the entered credentials are copied
                // into the existing-user form so a retry needs no retyping. No error popup is
                // shown for this case.
                ExistedUserViewModel.Login = NewUserViewModel.Login;
                ExistedUserViewModel.Password = NewUserViewModel.Password;

                State = AuthPageStateEnum.ExistedUser;
            }
        }
        else
        {
            await PopupManager.ShowErrorAsync(ErrorsLocalizationHelper.GetApiError(response.Error.ErrorCode));
        }

        HideAnimation();
    }

    private async Task OnLogout()
    {
        if (InputTransparent)
        {
            return;
        }

        InputTransparent = true;

        // Logout is purely local; no API call is made.
        if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning,
                LocalizedResources.Auth_Logout_Confirmation))
        {
            // LoginKey is kept, so the next appearance lands on the existing-user state, and the
            // form is refilled from it below.
            SecureStorageFacade.ClearValue("PasswordKey");
            SecureStorageFacade.ClearValue("TokenKey");

            ExistedUserViewModel.Login = await SecureStorageFacade.GetValue("LoginKey");
            ExistedUserViewModel.Password = string.Empty;

            State = AuthPageStateEnum.ExistedUser;
        }

        InputTransparent = false;
    }

    private async Task OnDeleteProfile()
    {
        if (InputTransparent)
        {
            return;
        }

        // Connectivity is checked before asking for confirmation. The animation stays up through
        // the popup and is hidden whether the user confirms or cancels.
        if (!await NetworkHelper.HasInternetAsync(5))
        {
            ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
            return;
        }

        ShowAnimation();

        if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning,
                LocalizedResources.Auth_DeleteAccount_Confirmation))
        {
            // Credentials come from secure storage, not from any form, so they are the ones saved
            // by the last successful login.
            var request = new DeleteRequest
            {
                Login = await SecureStorageFacade.GetValue("LoginKey"),
                Password = await SecureStorageFacade.GetValue("PasswordKey")
            };
            ApiResult<string> response = await new AuthApi().Delete(request);
            if (response.IsSuccess)
            {
                ToastHelper.ShowSuccess(LocalizedResources.Common_Success);

                // Clearing all three keys makes the next setup choose NewUser. The new-user form
                // is also emptied so the page starts blank.
                SecureStorageFacade.ClearValue("LoginKey");
                SecureStorageFacade.ClearValue("PasswordKey");
                SecureStorageFacade.ClearValue("TokenKey");

                NewUserViewModel.Login = string.Empty;
                NewUserViewModel.Password = string.Empty;

                State = AuthPageStateEnum.NewUser;
            }
            else
            {
                await PopupManager.ShowErrorAsync(ErrorsLocalizationHelper.GetApiError(response.Error.ErrorCode));
            }
        }

        HideAnimation();
    }
}
