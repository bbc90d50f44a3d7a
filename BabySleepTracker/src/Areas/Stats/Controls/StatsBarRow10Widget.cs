/*
 * Bar chart row fixed to 10 day columns; all behaviour comes from StatsBarRowWidgetBase.
 */
namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsBarRow10Widget
        : StatsBarRowWidgetBase
    {
        protected override int DaysCount => 10;
    }
}
