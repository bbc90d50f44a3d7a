/*
 * Comparison label row for 7 day columns, so it expects 6 values.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsCell7FullInfoCompareWidget
        : StatsCellFullInfoCompareWidgetBase
    {
        protected override int DaysCount => 7;
    }
}
