using System.Net.Http;
using BabySleepTracker.Infrastructure.Rest.Services.Base;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Rest;
using System.Threading;
using System.Threading.Tasks;
using BabySleepTracker.Models.Rest.Excel.Request;

namespace BabySleepTracker.Infrastructure.Rest.Services
{
    /// <summary>
    /// Основные методы для отправки отчетов по Excel
    /// </summary>
    public sealed class ExcelReportingApi : ApiServiceBase<IExcelReportingApi>
    {
        private static ExcelReportingApi _current;

        /// <summary>
        /// Отправка заполненного отчёта (проверка и отправка листа Excel)
        /// </summary>
        /// <param name="request"></param>
        public Task<ApiResult<HttpContent>> GenerateReport(ExcelWorkbookRequest request)
        {
            LogService.Current.Info();
            // Runs with CancellationToken.None, so the caller cannot cancel it, and a 401 is
            // returned as is without signing in again.
            return CallAsync(_ => InnerApi.GenerateReport(request), CancellationToken.None);
        }


        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static ExcelReportingApi Current => _current ?? (_current = new ExcelReportingApi());

        private ExcelReportingApi()
        {
        }
    }
}
