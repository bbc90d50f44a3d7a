namespace BabySleepTracker.Features.Reports.Controls.Tags
{
    public partial class TagsReportRootView : ReportsControlBase
    {
    }
}
