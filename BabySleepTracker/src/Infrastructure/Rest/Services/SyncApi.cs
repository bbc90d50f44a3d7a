using System.Threading;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Rest.Services.Base;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Rest;
using BabySleepTracker.Models.Rest.Sync.Request;
using BabySleepTracker.Models.Rest.Sync.Response;

namespace BabySleepTracker.Infrastructure.Rest.Services
{
    /// <summary>
    /// Основные методы для синхронизации данных на сервере с локальными данными
    /// </summary>
    public sealed class SyncApi : RetryApiService<ISyncApi>
    {
        private static SyncApi _current;

        /// <summary>
        /// Получение данных для выбранного пользователя (в объём входящих данных входит только профиль пользователя).
        /// </summary>
        /// <param name="request"></param>
        public Task<ApiResult<CheckDataResponse>> CheckData(CheckDataRequest request)
        {
            LogService.Current.Info();
            // Runs with CancellationToken.None, so the caller cannot cancel it; a 401 still
            // triggers one sign-in and a single repeat.
            return CallWithRetryAsync(_ => InnerApi.CheckData(request), CancellationToken.None);
        }

        /// <summary>
        /// Проверка необходимости синхронизации с сервером (для внешнего сервиса запуска синхронизации).
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        public Task<ApiResult<CheckResponse>> CheckRelevance(RelevanceRequest request, CancellationToken token = default)
        {
            LogService.Current.Info();
            // Goes through the retry wrapper, so an expired session is renewed before the answer
            // comes back.
            return CallWithRetryAsync(_ => InnerApi.CheckRelevance(request), token);
        }

        /// <summary>
        /// Загрузка данных на сервер. Метод загружает данные на сервер, но не применяет их для текущей записи.
        /// Результат выполнения метода - таблица Diff с 3 записями (id записи, id элемента таблицы на сервере, id элемента таблицы на клиенте).
        /// На клиенте необходимо пребразовать полученные данные в свои элементы со своими id.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        public Task<ApiResult<UploadResponse>> UploadToServer(UploadRequest request, CancellationToken token = default)
        {
            LogService.Current.Info();
            // The response maps server ids to client ids; the caller must apply that mapping to
            // its own records.
            return CallWithRetryAsync(_ => InnerApi.Upload(request), token);
        }

        /// <summary>
        /// Сброс (очистка) данных для выбранной записи (ID записи хранится в контексте).
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        public Task<ApiResult<string>> Clear(ClearRequest request, CancellationToken token = default)
        {
            LogService.Current.Info();
            // Goes through the retry wrapper, so the clear is sent at most twice: once before and
            // once after signing in again.
            return CallWithRetryAsync(_ => InnerApi.Clear(request), token);
        }

        /// <summary>
        /// Обновление полной информации по всем данным текущей записи
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        public Task<ApiResult<DownloadResponse>> DownloadFromServer(DownloadRequest request, CancellationToken token = default)
        {
            LogService.Current.Info();
            // Goes through the retry wrapper like the other sync calls.
            return CallWithRetryAsync(_ => InnerApi.Download(request), token);
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static SyncApi Current => _current ?? (_current = new SyncApi());

        private SyncApi()
        {
        }
    }
}
