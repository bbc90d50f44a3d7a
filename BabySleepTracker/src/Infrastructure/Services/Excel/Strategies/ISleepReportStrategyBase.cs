/*
 * Strategy contract: creates an Excel sleep report from a report config and a child, and returns a
 * string.
 */
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Infrastructure.Services.Excel.Models;

namespace BabySleepTracker.Infrastructure.Services.Excel.Strategies;

public interface ISleepReportStrategyBase
{
    string CreateExcelFile(SleepReportConfig config, ChildDto child);
}
