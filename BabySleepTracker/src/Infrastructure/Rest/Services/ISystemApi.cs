using BabySleepTracker.Models.Rest.System.Response;
using Refit;
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Rest.Services
{
    /// <summary>
    /// Refit client for the service endpoints: availability and the server clock.
    /// </summary>
    public interface ISystemApi
    {
        [Get("/system/healthcheck")]
        Task<ApiResponse<string>> HealthCheck();

        [Get("/system/servertime")]
        Task<ApiResponse<ServerTimeResponse>> ServerTime();
    }
}
