using System.Threading;
using System.Threading.Tasks;
using BabySleepTracker.Rest.Infrastructure;
using BabySleepTracker.Rest.Models;
using Refit;

namespace BabySleepTracker.Rest.ApiServices;

/// <summary>
/// Внутренний API-клиент.
/// </summary>
public interface ISystemApi
{
    [Get("/system/healthcheck")]
    Task<ApiResponse<string>> HealthCheck();
}

/// <summary>
/// Системный клиент.
/// </summary>
public sealed class SystemApi : ApiServiceBase<ISystemApi>
{
    /// <summary>
    /// Проверка доступности сервиса.
    /// </summary>
    /// <returns>Ответ от API.</returns>
    public Task<ApiResult<string?>> HealthCheck(CancellationToken cancellationToken)
    {
        return MakeRequestAsync(_ => InnerApi.HealthCheck(), cancellationToken);
    }
}
