/*
 * Lets each event report kind build its Excel workbook request from the shared report config and a
 * child id string.
 */
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Rest.Excel.Request;

namespace BabySleepTracker.Features.Events.EventExcelExport.Infrastructure
{
    public interface IEventReportStrategy
    {
        ExcelWorkbookRequest GetRequest(ExcelReportConfig config, string childId);
    }
}
