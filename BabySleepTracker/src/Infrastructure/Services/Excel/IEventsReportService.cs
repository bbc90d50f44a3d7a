/*
 * Builds an Excel events report for one child from a config and returns a string.
 */
namespace BabySleepTracker.Infrastructure.Services.Excel;

public interface IEventsReportService
{
    string GenerateExcelFile(EventsReportService.ReportConfig config, int childId);
}
