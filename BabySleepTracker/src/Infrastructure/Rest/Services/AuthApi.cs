using System.Threading;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Rest.Services.Base;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Rest;
using BabySleepTracker.Models.Rest.Auth.ChangePassword.Request;
using BabySleepTracker.Models.Rest.Auth.Delete.Request;
using BabySleepTracker.Models.Rest.Auth.Login.Request;
using BabySleepTracker.Models.Rest.Auth.Login.Response;
using BabySleepTracker.Models.Rest.Auth.Registration.Request;
using BabySleepTracker.Models.Rest.Auth.Registration.Response;
using BabySleepTracker.Models.Rest.Auth.ResetPassword.Request;

namespace BabySleepTracker.Infrastructure.Rest.Services
{
    /// <summary>
    /// Основные методы для авторизации пользователя (регистрация пользователя, логин, удаление данных пользователя, сброс пароля, смена пароля)
    /// </summary>
    public sealed class AuthApi : RetryApiService<IAuthApi>
    {
        /// <summary>
        /// Single shared instance, created on first use through Current.
        /// </summary>
        private static AuthApi _current;

        /// <summary>
        /// Регистрация нового пользователя
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        public Task<ApiResult<RegistrationResponse>> Register(RegistrationRequest request, CancellationToken token = default)
        {
            LogService.Current.Info();
            // Registration goes through the plain call with no sign-in retry, because a new
            // account has no stored credentials to sign in with yet.
            return CallAsync(_ => InnerApi.Register(request), token);
        }

        /// <summary>
        /// Логин пользователя
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        public Task<ApiResult<LoginResponse>> Login(LoginRequest request, CancellationToken token = default)
        {
            LogService.Current.Info();
            // Login must stay on the plain call: the retry wrapper itself calls Login on a 401, so
            // routing Login through it would make it call itself.
            return CallAsync(_ => InnerApi.Login(request), token);
        }

        /// <summary>
        /// Удаление профиля пользователя
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        public Task<ApiResult<string>> Delete(DeleteRequest request, CancellationToken token = default)
        {
            LogService.Current.Info();
            // On a 401 the wrapper signs in again with the stored login and password, saves the
            // new token and repeats this request once.
            return CallWithRetryAsync(_ => InnerApi.DeleteProfile(request), token);
        }

        /// <summary>
        /// Сброс пароля
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        public Task<ApiResult<string>> ResetPassword(ResetPasswordRequest request, CancellationToken token = default)
        {
            LogService.Current.Info();
            return CallWithRetryAsync(_ => InnerApi.ResetPassword(request), token);
        }

        /// <summary>
        /// Смена пароля
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        public Task<ApiResult<string>> ChangePassword(ChangePasswordRequest request, CancellationToken token = default)
        {
            LogService.Current.Info();
            return CallWithRetryAsync(_ => InnerApi.ChangePassword(request), token);
        }

        /// <summary>
        /// Created on first access and reused for every later call.
        /// </summary>
        public static AuthApi Current => _current ??= new AuthApi();

        private AuthApi()
        {
        }
    }
}
