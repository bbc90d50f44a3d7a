/*
 * Bar chart row fixed to 8 day columns; all behaviour comes from StatsBarRowWidgetBase.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsBarRow8Widget
        : StatsBarRowWidgetBase
    {
        protected override int DaysCount => 8;
    }
}
