using System.Threading;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Rest.Services.Base;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Rest;
using BabySleepTracker.Models.Rest.System.Response;

namespace BabySleepTracker.Infrastructure.Rest.Services
{
    /// <summary>
    /// Основные методы для подключения к API
    /// </summary>
    public sealed class SystemApi : RetryApiService<ISystemApi>
    {
        private static SystemApi _current;

        /// <summary>
        /// Проверка, работает ли API сейчас
        /// </summary>
        /// <param name="token"></param>
        public Task<ApiResult<string>> HealthCheck(CancellationToken token)
        {
            LogService.Current.Info();
            // Uses the plain call, so a 401 is reported as a failure rather than triggering a
            // sign-in.
            return CallAsync(_ => InnerApi.HealthCheck(), token);
        }

        /// <summary>
        /// Получить текущую дату сервера в формате UTC
        /// </summary>
        public Task<ApiResult<ServerTimeResponse>> ServerTime()
        {
            LogService.Current.Info();
            // Runs with CancellationToken.None and without sign-in retry.
            return CallAsync(_ => InnerApi.ServerTime(), CancellationToken.None);
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static SystemApi Current => _current ?? (_current = new SystemApi());

        private SystemApi()
        {
        }
    }
}
