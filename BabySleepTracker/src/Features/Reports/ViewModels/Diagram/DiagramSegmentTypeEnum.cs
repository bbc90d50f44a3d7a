/*
 * Segment kinds in a report diagram: none, night sleep, day sleep and wake.
 */
namespace BabySleepTracker.Features.Reports.ViewModels.Diagram
{
    public enum DiagramSegmentTypeEnum
    {
        None,
        NightSleep,
        DaySleep,
        Wake
    }
}
