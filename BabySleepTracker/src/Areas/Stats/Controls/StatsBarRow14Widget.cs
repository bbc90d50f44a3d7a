/*
 * Bar chart row fixed to 14 day columns; all behaviour comes from StatsBarRowWidgetBase.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsBarRow14Widget
        : StatsBarRowWidgetBase
    {
        protected override int DaysCount => 14;
    }
}
