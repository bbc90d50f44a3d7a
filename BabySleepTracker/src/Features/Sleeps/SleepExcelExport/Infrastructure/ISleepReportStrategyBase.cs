/*
 * Builds an Excel workbook request for a sleep report from its config and the full child record,
 * not just the child's id.
 */
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Models.Rest.Excel.Request;

namespace BabySleepTracker.Features.Sleeps.SleepExcelExport.Infrastructure
{
    public interface ISleepReportStrategyBase
    {
        ExcelWorkbookRequest CreateRequest(SleepReportConfig config, ChildDto child);
    }
}
