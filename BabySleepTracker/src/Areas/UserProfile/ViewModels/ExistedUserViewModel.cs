/*
 * Form model for signing in with an existing account. InitAsync fills Login and Password from
 * secure storage. GetValidationMessage then checks them in order and returns at most one localized
 * error.
 */
using System;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Validation;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;
using BabySleepTracker.Rest.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.UserProfile.ViewModels
{
    public sealed class ExistedUserViewModel : NotifyObject
    {
        #region --Fields--

        private string _login;
        private string _password;

        #endregion

        #region --Public methods--

        public async Task InitAsync()
        {
            // The reads are awaited one after the other, so Password is set only after Login.
            Login = await SecureStorageFacade.GetValue("LoginKey");
            Password = await SecureStorageFacade.GetValue("PasswordKey");
        }

        public string GetValidationMessage()
        {
            var result = string.Empty;
            
            if (new LoginValidationRule().IsValid(Login) is false)
                result = LocalizedResources.Auth_Validation_Login_0;
            
            // Password is checked only when the login passed. An invalid login therefore hides any
            // password error, and an empty result means both are valid.
            if (string.IsNullOrWhiteSpace(result) && new PasswordValidationRule().IsValid(Password) is false)
                result = LocalizedResources.Auth_Validation_Password_0;

            return result;
        }

        #endregion

        #region --Properties--

        public string Login
        {
            get => _login;
            set => SetProperty(ref _login, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        #endregion
    }
}
