/*
 * Draws one hour of a diagram with two segment grids: a layout grid and a data grid. Callers set
 * LayoutSegments and DataSegments, then call UpdateControl, which passes each set to its grid or
 * hides that grid.
 */
namespace BabySleepTracker.Areas.Reports.Controls.Diagram
{
    using BabySleepTracker.Areas.Reports.ViewModels.Diagram;
    using BabySleepTracker.Infrastructure.Controls;
    using System.Collections.Generic;
    using System.Linq;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagramHourControl : Border
    {
        public DiagramHourControl()
        {
            this.InitializeComponent();
        }

        public IEnumerable<DiagramDataSegment> LayoutSegments { private get; set; }

        public IEnumerable<DiagramDataSegment> DataSegments { private get; set; }

        public void UpdateControl()
        {
            var shouldShowLayout = true;
            if (this.DataSegments != null &&
                this.DataSegments.Any())
            {
                // The layout stays visible unless data durations sum to exactly 60 minutes. For
                // example, 45 plus 15 fills the hour and hides it, while 45 plus 10 keeps it
                // shown.
                shouldShowLayout =
                    !this.DataSegments
                    .Sum(x => x.DurationInMinutes)
                    .Equals(60);
            }

            if (shouldShowLayout)
            {
                this.grdLayout.Segments = this.LayoutSegments;
            }
            else
            {
                this.grdLayout.IsVisible = false;
            }

            if (this.DataSegments != null &&
                this.DataSegments.Any())
            {
                this.grdData.Segments = this.DataSegments;
            }
            else
            {
                // Null or empty data hides the data grid.
                this.grdData.IsVisible = false;
            }
        }
    }
}
