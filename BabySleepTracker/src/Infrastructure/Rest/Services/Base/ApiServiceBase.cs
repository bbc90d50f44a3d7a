/*
 * Base class for the REST service wrappers. InnerApi builds a Refit client over the shared
 * HttpClientFacade.Client, and CallAsync runs one request and folds every outcome into an
 * ApiResult instead of throwing. On success it copies content, status and headers. On an HTTP
 * error it keeps the exception and parses the body into ErrorResponse. A thrown exception is
 * logged and returned with only the exception set.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Rest.Infrastructure;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Rest;
using Refit;

namespace BabySleepTracker.Infrastructure.Rest.Services.Base
{
    /// <summary>
    /// Основные используемые методы при вызове методов сервера
    /// </summary>
    /// <typeparam name="TApi"></typeparam>
    public abstract class ApiServiceBase<TApi>
    {
        /// <summary>
        /// Основная обвертка для вызова методов для API
        /// </summary>
        /// <param name="apiCall"></param>
        /// <param name="token"></param>
        protected async Task<ApiResult<TResult>> CallAsync<TResult>(Func<CancellationToken, Task<ApiResponse<TResult>>> apiCall, CancellationToken token)
        {
            try
            {
                ApiResponse<TResult> response = await apiCall.Invoke(token).ConfigureAwait(continueOnCapturedContext: false);
                if (response.IsSuccessStatusCode)
                {
                    return new ApiResult<TResult>
                    {
                        IsSuccess = true,
                        StatusCode = response.StatusCode.GetValueOrDefault(),
                        Content = response.Content,
                        Headers = response.Headers
                    };
                }

                ErrorResponse error = null;
                // Only an ApiException with a body is parsed. If there is none, or parsing yields
                // null, Error falls back to an empty ErrorResponse, so a failed HTTP response
                // always carries a non-null Error.
                if (response.Error is ApiException { Content: not null } apiError)
                {
                    error = JsonHelper.Deserialize<ErrorResponse>(apiError.Content);
                }

                error ??= new ErrorResponse();
                return new ApiResult<TResult>
                {
                    IsSuccess = false,
                    StatusCode = response.StatusCode.GetValueOrDefault(),
                    Exception = response.Error,
                    Headers = response.Headers,
                    Error = error
                };
            }
            catch (Exception ex)
            {
                LogService.Current.Error(ex);
                // This path also catches failures thrown by JsonHelper.Deserialize. StatusCode and
                // Headers are left at their defaults.
                return new ApiResult<TResult>
                {
                    Exception = ex,
                    IsSuccess = false
                };
            }
        }

        /// <summary>
        /// Функция, обращающая к API
        /// </summary>
        protected virtual TApi InnerApi => RestService.For<TApi>(HttpClientFacade.Client, new RefitSettings());
    }
}
