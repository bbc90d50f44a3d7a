/*
 * Holds one bar's inputs: value against maximum, label text, norm status choosing colours, column
 * count, and whether it shows.
 */
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Features.Stats.Controls
{
    public sealed class BarChartModel
    {
        public int ColumnsCount { get; set; }
        public double Max { get; set; }
        public double Value { get; set; }
        public string ValueString { get; set; }
        public NormStatusEnum NormStatus { get; set; }
        public bool IsActive { get; set; }
    }
}
