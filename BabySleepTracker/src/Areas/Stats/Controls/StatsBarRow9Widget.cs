/*
 * Bar chart row fixed to 9 day columns; all behaviour comes from StatsBarRowWidgetBase.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsBarRow9Widget
        : StatsBarRowWidgetBase
    {
        protected override int DaysCount => 9;
    }
}
