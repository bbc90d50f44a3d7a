/*
 * Comparison label row for 8 day columns, so it expects 7 values.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsCell8FullInfoCompareWidget
        : StatsCellFullInfoCompareWidgetBase
    {
        protected override int DaysCount => 8;
    }
}
