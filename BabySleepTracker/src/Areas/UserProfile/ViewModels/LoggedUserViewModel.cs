/*
 * Read-only display model that loads the stored login from secure storage for the signed-in user.
 */
using System;
using System.Threading.Tasks;
using BabySleepTracker.Models;
using BabySleepTracker.Rest.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.UserProfile.ViewModels
{
    public sealed class LoggedUserViewModel : NotifyObject
    {
        #region --Fields--

        private string _login;

        #endregion

        #region --Public methods--

        public async Task InitAsync() => Login = await SecureStorageFacade.GetValue("LoginKey");

        #endregion

        #region --Properties--

        /// <summary>
        /// The private setter lets only InitAsync change the value, while SetProperty still
        /// notifies the bound view.
        /// </summary>
        public string Login { get => _login; private set => SetProperty(ref _login, value); }

        #endregion
    }
}
