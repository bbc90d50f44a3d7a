/*
 * Draws a sleep diagram with one grid column per day over the chosen date range. InitAsync loads
 * the raw per-day segment data, keeps only days that intersect StartDate to EndDate, and clears
 * the grid. FillSegments then adds one day control per remaining day. The free version and calls
 * made while a load is already running return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Areas.Reports.ViewModels;
using BabySleepTracker.Areas.Reports.ViewModels.Diagram;
using BabySleepTracker.Data.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.Reports.Controls.DiagramWithEvents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagramWithEventsView : ReportsControlBase
    {
        protected override int MinimumDaysCount => 2;

        protected override int MaximumDaysCount => 13;

        public DiagramWithEventsView()
        {         
            InitializeComponent();

            // Today minus six days through today is seven days inclusive: if today is the 10th,
            // the range is the 4th to the 10th.
            StartDate = NodaTimeHelper.Today.AddDays(-6);
            EndDate = NodaTimeHelper.Today;

            InitToolbar(toolbar);

            InitTrialControl(ctrlTrial);

            SetBinding(IsActiveProperty, "IsDiagramWithEventsActive");
        }

        protected override async Task InitAsync()
        {
            if (IsFreeVersion) return;

            if (IsInProgress) return;
            IsInProgress = true;

            var sleepDayDiagramSegmentsCollections = (await GetRawDataForDiagram(StartDate, true))
                .Where(kvp => DateHelper.IsIntersected(StartDate, EndDate, kvp.Key))
                .Select(diagramItem => diagramItem.Value)
                .ToArray();

            // Clearing first stops columns and children from an earlier load from stacking up
            // alongside the new ones.
            grdContent.Children.Clear();
            grdContent.ColumnDefinitions.Clear();

            FillSegments(sleepDayDiagramSegmentsCollections);
            LastUpdate = NodaTimeHelper.Now;
            IsInProgress = false;
        }

        private void FillSegments(IReadOnlyList<SleepDayDiagramSegmentsCollection> sleepDayDiagramSegmentsCollections)
        {
            // Both side scales use the filtered day count, so they line up with the columns added
            // below.
            grdScaleLeft.DaysCount = sleepDayDiagramSegmentsCollections.Count;
            grdScaleRight.DaysCount = sleepDayDiagramSegmentsCollections.Count;

            for (var i = 0; i < sleepDayDiagramSegmentsCollections.Count; i++)
            {
                var diagramWithEventsDayControl
                    = new DiagramWithEventsDayControl(sleepDayDiagramSegmentsCollections[i], sleepDayDiagramSegmentsCollections.Count);

                // Each new ColumnDefinition has the default star width, so all days share the
                // width equally, and column i holds day i.
                grdContent.ColumnDefinitions.Add(new ColumnDefinition());
                diagramWithEventsDayControl.Column(i);

                grdContent.Children.Add(diagramWithEventsDayControl);
            }
        }
    }
}
