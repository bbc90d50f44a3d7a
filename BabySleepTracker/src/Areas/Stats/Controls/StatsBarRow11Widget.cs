/*
 * Bar chart row fixed to 11 day columns; all behaviour comes from StatsBarRowWidgetBase.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsBarRow11Widget
        : StatsBarRowWidgetBase
    {
        protected override int DaysCount => 11;
    }
}
