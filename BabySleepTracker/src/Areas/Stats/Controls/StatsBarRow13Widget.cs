/*
 * Bar chart row fixed to 13 day columns; all behaviour comes from StatsBarRowWidgetBase.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsBarRow13Widget
        : StatsBarRowWidgetBase
    {
        protected override int DaysCount => 13;
    }
}
