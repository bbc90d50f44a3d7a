/*
 * Bar chart row fixed to 7 day columns; all behaviour comes from StatsBarRowWidgetBase.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsBarRow7Widget
        : StatsBarRowWidgetBase
    {
        protected override int DaysCount => 7;
    }
}
