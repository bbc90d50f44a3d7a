/*
 * Holds one report export's options; the statistics lists are get-only, so callers fill them but
 * cannot replace them.
 */
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Services.Excel.Models;

public sealed record SleepReportConfig
{
    public SleepDayCalculationEnum DayCalculation { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public bool WithComments { get; set; }
    public List<string> SleepStatsTypes { get; }
    public bool WithSleepIndicators { get; set; }
    public List<int> EventStatsIds { get; }
    public string FileName { get; set; }
    
    /// <summary>
    /// True when either statistics list has an entry; both empty means no statistics.
    /// </summary>
    public bool WithStats => SleepStatsTypes.Any() || EventStatsIds.Any();

    public SleepReportConfig()
    {
        SleepStatsTypes = [];
        EventStatsIds = [];
    }
}
