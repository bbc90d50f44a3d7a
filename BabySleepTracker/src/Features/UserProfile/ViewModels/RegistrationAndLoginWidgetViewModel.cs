/*
 * View model for a two-tab widget where the user either registers or signs in with an email-style
 * login and a password. The constructor builds the two tabs, and the selected tab's id (0 or 1)
 * drives the button caption, reset-link visibility and which flow OnAction runs. Registration and
 * sign-in both validate the inputs, check that the server is reachable, call AuthApi and, on
 * success, go through AfterLoginAsync. AfterLoginAsync stores the credentials and token, takes a
 * backup and runs a sync. Depending on the sync preference, it then either moves the parent page
 * to the profile state or wipes the stored session again. InputTransparent is shared state that
 * blocks these handlers while a tab switch is in progress.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Services;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Validation.UserProfile;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Models.Rest;
using BabySleepTracker.Models.Rest.Auth.Login.Request;
using BabySleepTracker.Models.Rest.Auth.Login.Response;
using BabySleepTracker.Models.Rest.Auth.Registration.Request;
using BabySleepTracker.Models.Rest.Auth.Registration.Response;
using BabySleepTracker.Models.Rest.Auth.ResetPassword.Request;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.UserProfile.ViewModels
{
    public sealed class RegistrationAndLoginWidgetViewModel : ViewModelBase
    {
        #region fields

        /// <summary>
        /// Both facades are resolved once per instance from the container, when the field
        /// initializers run.
        /// </summary>
        private readonly IBackupFacade _backupFacade = DependencyContainer.Current.Resolve<IBackupFacade>();
        private readonly IDataSyncFacade _dataSyncFacade = DependencyContainer.Current.Resolve<IDataSyncFacade>();
        /// <summary>
        /// The owning page view model, used to switch page state and to reach the sibling widget
        /// view models.
        /// </summary>
        private readonly UserProfileViewModel _parent;

        private string _login;
        private string _passwordInput;

        #endregion


        #region ctor

        public RegistrationAndLoginWidgetViewModel(UserProfileViewModel parent)
        {
            _parent = parent;

            // Ids 0 and 1 are the values that ButtonText, IsResetVisible and OnAction compare
            // against; registration starts selected. Those members use First on the selected tab,
            // so they throw InvalidOperationException if no tab is selected.
            Tabs.Add(new SelectableItem<int>(0, LocalizedResources.Auth_Registration, true)
            {
                TapCommand = ChangeTabCommand
            });
            Tabs.Add(new SelectableItem<int>(1, LocalizedResources.Auth_SignIn, false)
            {
                TapCommand = ChangeTabCommand
            });

            UiListHelper.SetFirstAndLast(Tabs);
        }

        #endregion


        #region methods

        /// <summary>
        /// Prefills the form from secure storage, using the same keys that AfterLoginAsync writes,
        /// so a previous successful login reappears.
        /// </summary>
        public async Task InitAsync()
        {
            LoginInput = await SecureStorageFacade.GetValue("LoginKey");
            PasswordInput = await SecureStorageFacade.GetValue("PasswordKey");
        }

        /// <summary>
        /// Returns only the first failing rule's message, with the email checked before the
        /// password; an empty string means both passed. For example, a bad email with an empty
        /// password yields just the email message.
        /// </summary>
        private string GetValidationMessage()
        {
            string result = string.Empty;

            EmailValidationRule emailValidationRule = new EmailValidationRule();

            if (!emailValidationRule.IsValid(LoginInput))
            {
                result = emailValidationRule.ErrorMessage;
            }

            // The password rule is evaluated only once the email has passed.
            if (string.IsNullOrWhiteSpace(result))
            {
                PasswordValidationRule pwdValidationRule = new PasswordValidationRule();

                if (!pwdValidationRule.IsValid(PasswordInput))
                {
                    result = pwdValidationRule.ErrorMessage;
                }
            }

            return result;
        }

        #endregion


        #region properties

        public ObservableCollection<ISelectable<int>> Tabs { get; } =
            new ObservableCollection<ISelectable<int>>();

        /// <summary>
        /// Starts true; only OnShowHidePassword flips it.
        /// </summary>
        private bool _isPassword = true;

        #region commands

        /// <summary>
        /// Expression-bodied, so CommandHelper.Create runs again on every read of these properties.
        /// </summary>
        private ICommand ChangeTabCommand => CommandHelper.Create<ISelectable<int>>(OnChangeTab);

        public ICommand BottomActionCommand => CommandHelper.Create(OnAction);

        public ICommand ResetPasswordCommand => CommandHelper.Create(OnReset);

        public ICommand ShowHidePasswordCommand => CommandHelper.Create(OnShowHidePassword);

        #endregion


        public string LoginInput
        {
            get => _login;
            set => SetProperty(ref _login, value);
        }
        public string PasswordInput
        {
            get => _passwordInput;
            set => SetProperty(ref _passwordInput, value);
        }
        public bool IsPassword
        {
            get => _isPassword;
            set => SetProperty(ref _isPassword, value);
        }

        /// <summary>
        /// Computed from Tabs and has no setter, so OnChangeTab must raise its change notification
        /// by hand.
        /// </summary>
        public string ButtonText =>
            Tabs.First(x => x.IsSelected).Id == 0
                ? LocalizedResources.Auth_SignUp
                : LocalizedResources.Auth_LogIn;

        public bool IsResetVisible => Tabs.First(x => x.IsSelected).Id == 1;

        #endregion


        #region event handlers

        /// <summary>
        /// Switches the selected tab. It ignores a null item and any tap made while
        /// InputTransparent is already set.
        /// </summary>
        private void OnChangeTab(ISelectable<int> item)
        {
            //  block
            if (item is null)
            {
                return;
            }

            // InputTransparent works as a busy flag; the reset, register and login handlers also
            // return early while it is true.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;
            //  block

            SelectableHelper.SetSelection(item, Tabs);

            // Both derived properties depend on the tab selection, so the view is told to re-read
            // them after SetSelection.
            OnPropertyChanged(nameof(ButtonText));
            OnPropertyChanged(nameof(IsResetVisible));

            #region cleanup

            // The password is cleared on every tab switch, while the login text is kept.
            PasswordInput = string.Empty;

            #endregion

            //  unblock
            InputTransparent = false;
            //  unblock
        }

        /// <summary>
        /// The tab with id 1 runs sign-in, and any other id runs registration.
        /// </summary>
        private async Task OnAction()
        {
            int idx = Tabs.First(x => x.IsSelected).Id;
            if (idx == 1)
            {
                await OnLoginImpl();
            }
            else
            {
                await OnRegisterImpl();
            }
        }

        private async Task OnReset()
        {
            LogService.Current.Info("");

            //  block
            if (InputTransparent)
            {
                return;
            }
            //  block

            if (AppFeatures.IsFreeVersion)
            {
                ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);
                return;
            }

            EmailValidationRule emailValidationRule = new EmailValidationRule();
            // Only the login is validated here, because a reset request carries no password.
            if (!emailValidationRule.IsValid(LoginInput))
            {
                ToastHelper.ShowWarning(emailValidationRule.ErrorMessage);
                return;
            }

            // Reachability is checked before ShowAnimation, so every early return leaves the
            // animation untouched.
            bool isAlive = await NetworkHelper.IsServerAlive(5);
            if (!isAlive)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            // Paired with the HideAnimation at the end of the method.
            ShowAnimation();

            ResetPasswordRequest request = new ResetPasswordRequest()
            {
                Login = LoginInput
            };

            ApiResult<string> result = await AuthApi.Current.ResetPassword(request);
            if (result.IsSuccess)
            {
                // Success is reported with a popup, while a failure gets only a toast with the
                // localized API error.
                await PopupManager.ShowInformationAsync(LocalizedResources.Success,
                    LocalizedResources.Auth_ResetPassword_Success);
            }
            else
            {
                ToastHelper.ShowWarning(ErrorsLocalizationHelper.GetApiError(result.Error.ErrorCode));
            }

            HideAnimation();
        }

        private void OnShowHidePassword()
        {
            IsPassword = !IsPassword;
        }

        private async Task OnRegisterImpl()
        {
            LogService.Current.Info("");

            //  block
            if (InputTransparent)
            {
                return;
            }
            //  block

            #region validation

            string validationMessage = GetValidationMessage();
            if (!string.IsNullOrWhiteSpace(validationMessage))
            {
                ToastHelper.ShowWarning(validationMessage);
                return;
            }

            #endregion

            bool isAlive = await NetworkHelper.IsServerAlive(5);
            if (!isAlive)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            ShowAnimation();

            RegistrationRequest request = new RegistrationRequest
            {
                Login = LoginInput,
                Password = PasswordInput
            };

            // A successful registration is followed at once by a login with the same credentials,
            // so the user does not have to sign in separately.
            ApiResult<RegistrationResponse> registrationResult = await AuthApi.Current.Register(request);
            if (registrationResult.IsSuccess)
            {
                ToastHelper.ShowSuccess(LocalizedResources.Success);


                LoginRequest loginRequest = new LoginRequest
                {
                    Login = LoginInput,
                    Password = PasswordInput
                };

                ApiResult<LoginResponse> loginResult = await AuthApi.Current.Login(loginRequest);
                if (loginResult.IsSuccess)
                {
                    // The same post-login path used by OnLoginImpl.
                    await AfterLoginAsync(loginResult.Content);
                }
                else
                {
                    //  send user to login
                    _parent.RegistrationAndLoginWidgetViewModel.LoginInput = LoginInput;
                    _parent.RegistrationAndLoginWidgetViewModel.PasswordInput = PasswordInput;
                    // Together with the two assignments above, this copies the credentials onto
                    // the parent's registration widget and puts the page back in the
                    // RegistrationAndLogin state.
                    _parent.ChangeStateCommand.Execute(UserProfilePageStateEnum.RegistrationAndLogin);
                    //  send user to login
                }
            }
            else
            {
                // A registration error is shown as a popup; the login flow reports its error the
                // same way.
                await PopupManager.ShowErrorAsync(ErrorsLocalizationHelper.GetApiError(registrationResult.Error
                    .ErrorCode));
            }

            HideAnimation();
        }

        private async Task OnLoginImpl()
        {
            LogService.Current.Info("");

            //  block
            if (InputTransparent)
            {
                return;
            }
            //  block

            if (AppFeatures.IsFreeVersion)
            {
                ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);
                return;
            }

            #region validation

            string validationMessage = GetValidationMessage();
            if (!string.IsNullOrWhiteSpace(validationMessage))
            {
                ToastHelper.ShowWarning(validationMessage);
                return;
            }

            #endregion

            bool isAlive = await NetworkHelper.IsServerAlive(5);
            if (!isAlive)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            ShowAnimation();

            LoginRequest request = new LoginRequest
            {
                Login = LoginInput,
                Password = PasswordInput
            };

            ApiResult<LoginResponse> loginResult = await AuthApi.Current.Login(request);
            if (loginResult.IsSuccess)
            {
                await AfterLoginAsync(loginResult.Content);
            }
            else
            {
                // The null-conditional means a missing Error passes a null code to GetApiError.
                await PopupManager.ShowErrorAsync(ErrorsLocalizationHelper.GetApiError(
                    loginResult.Error?.ErrorCode));
            }

            HideAnimation();
        }

        /// <summary>
        /// Runs after any successful login. It stores the credentials and session, backs up local
        /// data, syncs against the returned LinkId, and then decides on the page state from
        /// SyncPreferences.
        /// </summary>
        private async Task AfterLoginAsync(LoginResponse loginResponse)
        {
            ToastHelper.ShowSuccess(LocalizedResources.Success);

            // These keys are the ones InitAsync reads, so the next visit prefills the form.
            await SecureStorageFacade.SetValue("LoginKey", LoginInput);
            await SecureStorageFacade.SetValue("PasswordKey", PasswordInput);
            await SecureStorageFacade.SetValue("TokenKey", loginResponse.Token);
            await SecureStorageFacade.SetValue("LinkIdKey", loginResponse.LinkId);
            // Clears any RelationLinkIdKey left from an earlier session, so only the new LinkId is
            // kept.
            SecureStorageFacade.ClearValue("RelationLinkIdKey");

            // The backup is taken before the sync, so the data as it stood before the sync is
            // saved first.
            await _backupFacade.SaveBeforeSyncBackupAsync();
            await _dataSyncFacade.SyncWithConfirmationAsync(loginResponse.LinkId);

            #region close user profile, show child list, refresh

            // Only when the preference reports that a first sync has happened is the profile
            // shown; otherwise the whole stored session is undone.
            if (SyncPreferences.Sync_IsFirstSyncFired)
            {
                await _parent.UserProfileWidgetViewModel.InitAsync();
                _parent.ChangeStateCommand.Execute(UserProfilePageStateEnum.UserProfile);

                // Queues NeedRefreshDataKey for each of the three pages through NavigationHelper.
                NavigationHelper.Add("SleepListPage",
                    ViewModelBase.NeedRefreshDataKey);
                NavigationHelper.Add("EventListPage",
                    ViewModelBase.NeedRefreshDataKey);
                NavigationHelper.Add("SleepStatsPage",
                    ViewModelBase.NeedRefreshDataKey);

                // Sends a ChildSelectionFromListMessage through the event aggregator once the page
                // state has changed.
                EventAggregator.SendMessage(new ChildSelectionFromListMessage());

                await _parent.UserProfileWidgetViewModel.InitAsync();

                // The flag is set before the prompt appears, so the auto-sync question is asked at
                // most once, even if the user declines it.
                if (!SyncPreferences.Sync_IsAutoSyncConfirmationFired)
                {
                    SyncPreferences.Sync_IsAutoSyncConfirmationFired = true;
                    if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning,
                        LocalizedResources.Sync_AutoSyncConfirmation_Text))
                    {
                        // Accepting the prompt navigates the Shell to SyncSettingsPage.
                        await Shell.Current.GoToAsync("SyncSettingsPage");
                    }
                }
            }
            else
            {
                #region cleanup since sync did not fire

                // Removes everything written above except LoginKey, so the login can be read back
                // into the form while the password is cleared.
                SecureStorageFacade.ClearValue("PasswordKey");
                SecureStorageFacade.ClearValue("TokenKey");
                SecureStorageFacade.ClearValue("LinkIdKey");
                SecureStorageFacade.ClearValue("RelationLinkIdKey");

                _parent.RegistrationAndLoginWidgetViewModel.LoginInput = await SecureStorageFacade.GetValue("LoginKey");
                _parent.RegistrationAndLoginWidgetViewModel.PasswordInput = string.Empty;
                // Sets State directly instead of going through ChangeStateCommand, as the success
                // path does.
                _parent.State = UserProfilePageStateEnum.RegistrationAndLogin;

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
