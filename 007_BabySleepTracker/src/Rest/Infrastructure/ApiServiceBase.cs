/*
 * Turns a Refit call into an ApiResult instead of letting HTTP errors or exceptions reach the
 * caller. Derived API services pass a lambda that calls InnerApi, and MakeRequestAsync awaits it
 * and sorts the outcome into success, an HTTP error with a parsed ErrorResponse body, or a caught
 * exception. InnerApi builds a new Refit client on every access, and all of them share
 * HttpClientFacade.Client and whatever base address it has at that moment.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using BabySleepTracker.Rest.Infrastructure;
using BabySleepTracker.Rest.Infrastructure.Helpers;
using BabySleepTracker.Rest.Models;
using BabySleepTracker.Rest.Models.Api;
using Refit;

namespace BabySleepTracker.Rest.Infrastructure;

/// <summary>
/// Базовый сервис для реализации бэкенда АПИ.
/// </summary>
/// <typeparam name="TApi"></typeparam>
public abstract class ApiServiceBase<TApi>
{
    /// <summary>
    /// Сделать сетевой запрос.
    /// </summary>
    /// <typeparam name="TResult"></typeparam>
    /// <param name="apiCall">Вызов клиента.</param>
    /// <param name="token">Токен отмены.</param>
    /// <returns>Результат вызова API.</returns>
    protected async Task<ApiResult<TResult?>> MakeRequestAsync<TResult>(Func<CancellationToken, Task<ApiResponse<TResult>>> apiCall, CancellationToken token)
    {
        try
        {
            // The token is handed to the lambda, and the await does not resume on the captured
            // synchronization context.
            var apiResult = await apiCall(token).ConfigureAwait(false);
            if (apiResult.IsSuccessStatusCode)
            {
                return new ApiResult<TResult>
                {
                    IsSuccess = true,
                    StatusCode = apiResult.StatusCode,
                    Content = apiResult.Content,
                    Headers = apiResult.Headers
                };
            }
            
            ErrorResponse? errorResponse = null;
            if (apiResult.Error?.Content != null)
            {
                errorResponse = JsonHelper.Deserialize<ErrorResponse>(apiResult.Error.Content);
            }
            // Deserialize returns null for an empty, whitespace or non-JSON body, so this fallback
            // keeps Error non-null on every non-success status.
            errorResponse ??= new ErrorResponse();

            return new ApiResult<TResult>
            {
                IsSuccess = false,
                StatusCode = apiResult.StatusCode,
                Exception = apiResult.Error,
                Headers = apiResult.Headers,
                Error = errorResponse
            };
        }
        catch (Exception e)
        {
            // Thrown exceptions, such as HttpRequestException or a cancellation, leave StatusCode,
            // Headers and Error unset, so only Exception carries the cause.
            return new ApiResult<TResult>
            {
                Exception = e,
                IsSuccess = false
            };
        }
    }

    /// <summary>
    /// Внутренний клиент API.
    /// </summary>
    protected virtual TApi InnerApi => RestService.For<TApi>(HttpClientFacade.Client, new RefitSettings());

    private readonly HttpStatusCode[] _httpStatusCodesWorthRetrying =
    {
        HttpStatusCode.RequestTimeout, // 408
        HttpStatusCode.InternalServerError, // 500
        HttpStatusCode.BadGateway, // 502
        HttpStatusCode.ServiceUnavailable, // 503
        HttpStatusCode.GatewayTimeout // 504
    };
}
