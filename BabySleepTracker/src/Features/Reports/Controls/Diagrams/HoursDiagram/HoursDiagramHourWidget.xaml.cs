/*
 * Builds one hour cell of the hours diagram from two segment sequences, layout and data. The
 * constructor stores both and builds at once, so both sequences must be ready beforehand.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Reports.ViewModels.Diagram;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.HoursDiagram
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HoursDiagramHourWidget
    {
        private readonly IEnumerable<DiagramSegmentData> _layoutSegments;
        private readonly IEnumerable<DiagramSegmentData> _dataSegments;

        public HoursDiagramHourWidget(IEnumerable<DiagramSegmentData> layoutSegment, IEnumerable<DiagramSegmentData> dataSegment)
        {
            InitializeComponent();
            _layoutSegments = layoutSegment;
            _dataSegments = dataSegment;
            Build();
        }

        private void Build()
        {
            var isLayoutVisible = true;
            // Null or empty data keeps the layout shown. Otherwise it is hidden only when the
            // durations sum to exactly 60d: segments of 30 and 29.5 minutes total 59.5, so the
            // layout stays.
            if (_dataSegments?.Any() ?? false)
            {
                isLayoutVisible =
                    !_dataSegments.Sum(x => x.DurationInMinutes).Equals(60d);
            }

            if (isLayoutVisible)
            {
                grdLayout.Segments = _layoutSegments;
            }
            else
            {
                grdLayout.IsVisible = false;
            }

            // With no data segments, the data grid is hidden and never receives segments.
            if (_dataSegments?.Any() ?? false)
            {
                grdData.HoursSegments = _dataSegments;
            }
            else
            {
                grdData.IsVisible = false;
            }
        }
    }
}
