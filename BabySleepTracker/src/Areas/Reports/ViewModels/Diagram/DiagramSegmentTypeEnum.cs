/*
 * Segment kinds for the report diagram: NightSleep, DaySleep, Wake or None.
 */
namespace BabySleepTracker.Areas.Reports.ViewModels.Diagram;

public enum DiagramSegmentTypeEnum
{
    None,

    NightSleep,

    DaySleep,

    Wake
}
