/*
 * Settings for one spreadsheet report: the date range, the gap and comment options, the chosen
 * event statistics IDs and an internal file name.
 */
using System;
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Services.Excel.Models
{
    public sealed record ExcelReportConfig
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public bool WithGaps { get; set; }

        public bool WithComments { get; set; }
        
        /// <summary>
        /// Record equality compares this list by reference, not by its contents.
        /// </summary>
        public List<int> EventStatsIds { get; } = new();

        internal string FileName { get; set; }
    }
}
