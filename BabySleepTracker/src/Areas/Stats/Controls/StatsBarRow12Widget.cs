/*
 * Bar chart row fixed to 12 day columns; all behaviour comes from StatsBarRowWidgetBase.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsBarRow12Widget
        : StatsBarRowWidgetBase
    {
        protected override int DaysCount => 12;
    }
}
