/*
 * Nests a statistics section into rows and each row into cells that hold a value and a colour; the
 * lists are get-only and start empty.
 */
namespace BabySleepTracker.Infrastructure.Services.Excel.Models;

public sealed class SleepStatsSectionExcelData
{
    public int Offset { get; set; }
    public string SectionTitle { get; set; }
    public List<SleepStatsRowValue> Rows { get; } = new();
}

public sealed class SleepStatsRowValue
{
    public string RowTitle { get; set; } = string.Empty;

    public List<SleepStatsColumnValue> Columns { get; } = new();
}

public sealed class SleepStatsColumnValue
{
    public string CellValue { get; set; }
    
    public string CellColor { get; set; }
}
