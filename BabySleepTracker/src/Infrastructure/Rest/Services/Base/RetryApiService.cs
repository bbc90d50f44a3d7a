using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Rest;
using BabySleepTracker.Models.Rest.Auth.Login.Request;
using Refit;

namespace BabySleepTracker.Infrastructure.Rest.Services.Base
{
    /// <summary>
    /// Обертка для API, позволякжая, при ошибке 401 (авторизация пользователя просрочена), обновить токен и повторить запрос
    /// </summary>
    /// <typeparam name="TApi"></typeparam>
    public abstract class RetryApiService<TApi> : ApiServiceBase<TApi>
    {
        /// <summary>
        /// Обертка для вызова сервера. При ошибке 401 (авторизация пользователя просрочена), обновить токен пользователя и повторить запрос
        /// </summary>
        /// <param name="apiCall"></param>
        /// <param name="token"></param>
        protected async Task<ApiResult<TResult>> CallWithRetryAsync<TResult>(Func<CancellationToken, Task<ApiResponse<TResult>>> apiCall, CancellationToken token)
        {
            // The first attempt always runs as a plain call; everything below handles only a 401
            // returned as an ApiException.
            ApiResult<TResult> result = await CallAsync(apiCall, token).ConfigureAwait(continueOnCapturedContext: false);
            // запрос выполнен успешно или это не ошибка авторизации, возвращаем результат обратно
            if (result.IsSuccess || !(result.Exception is ApiException e && e.StatusCode == HttpStatusCode.Unauthorized))
            {
                return result;
            }

            // если у нас нет логина или пароля в защищенном хранении, возвращаем ошибку и обработаем выше
            var login = await SecureStorageFacade.GetValue("LoginKey").ConfigureAwait(false);
            // Both stored values must be present; if either is blank, the original 401 result is
            // returned unchanged.
            var password = await SecureStorageFacade.GetValue("PasswordKey").ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(login) || string.IsNullOrWhiteSpace(password))
            {
                return result;
            }


            var requestDTO = new LoginRequest
            {
                Login = login,
                Password = password
            };

            // Login is called through the plain call, so a 401 from login itself does not start
            // another retry.
            var loginResult = await AuthApi.Current.Login(requestDTO, token).ConfigureAwait(continueOnCapturedContext: false);
            if (loginResult.IsSuccess)
            {
                // если получили действительный токен, сохраняем его и повторяем запрос
                if (!string.IsNullOrWhiteSpace(loginResult.Content?.Token))
                {
                    await SecureStorageFacade.SetValue("TokenKey", loginResult.Content.Token).ConfigureAwait(continueOnCapturedContext: false);
                    // Only one repeat is made, so a second 401 goes back to the caller instead of
                    // looping.
                    result = await CallAsync(apiCall, token).ConfigureAwait(continueOnCapturedContext: false);
                }
            }

            // If login fails or returns no token, the caller gets the original 401 result, not the
            // login error.
            return result;
        }
    }
}
