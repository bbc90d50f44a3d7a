/*
 * Comparison label row for 9 day columns, so it expects 8 values.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsCell9FullInfoCompareWidget
        : StatsCellFullInfoCompareWidgetBase
    {
        protected override int DaysCount => 9;
    }
}
