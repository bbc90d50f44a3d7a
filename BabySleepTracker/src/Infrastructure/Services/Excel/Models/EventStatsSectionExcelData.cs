/*
 * Holds one section of event statistics for a spreadsheet report: a title, an Offset, and rows of
 * titled cells, each with a value, a background and a time-format flag.
 */
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Services.Excel.Models
{
    public sealed class EventStatsSectionExcelData
    {
        public int Offset { get; set; }

        public string SectionTitle { get; set; }

        public List<EventRowValue> Rows { get; } = new();
    }

    public sealed class EventRowValue
    {
        /// <summary>
        /// Defaults to empty rather than null.
        /// </summary>
        public string RowTitle { get; set; } = string.Empty;

        public List<EventColumnValue> Columns { get; } = new();
    }

    public sealed class EventColumnValue
    {
        public string CellValue { get; set; }

        public string CellBackground { get; set; }
        
        public bool WithTimeFormat { get; set; }
    }
}
