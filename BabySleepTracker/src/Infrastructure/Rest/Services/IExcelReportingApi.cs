/*
 * Refit interface for Excel report generation: it posts a workbook request and returns the
 * response.
 */
using BabySleepTracker.Models.Rest.Excel.Request;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Rest.Services
{
    public interface IExcelReportingApi
    {
        /// <summary>
        /// HttpContent is handed back as-is without deserialization, so the caller reads the report
        /// data from it.
        /// </summary>
        [Post("/excelreporting/generatereport")]
        Task<ApiResponse<HttpContent>> GenerateReport([Body] ExcelWorkbookRequest request);
    }
}
