/*
 * Draws a sleep diagram for a date range, with one column per day. The constructor sets a default
 * seven-day range ending today, wires up the toolbar and trial control, and binds the active state
 * to the diagram flag of the reports view model. InitAsync loads the raw data, keeps only the days
 * that fall inside the range, rebuilds the grid and records when it last updated. FillDiagram
 * gives both scales the day count and adds one day view to each column.
 */
namespace BabySleepTracker.Areas.Reports.Controls.Diagram
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Data.Infrastructure.Helpers;
    using ViewModels;
    using ViewModels.Diagram;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class DiagramView : ReportsControlBase
    {
        public DiagramView()
        {
            InitializeComponent();

            // Today minus six days, counted through today, spans seven days.
            StartDate = NodaTimeHelper.Today.AddDays(-6);
            EndDate   = NodaTimeHelper.Today;

            InitToolbar(toolbar);
            InitTrialControl(ctrlTrial);

            SetBinding(IsActiveProperty, nameof(ReportsRootViewModel.IsDiagramActive));
        }

        
        protected override int MinimumDaysCount => 2;
        protected override int MaximumDaysCount => 13;


        protected override async Task InitAsync()
        {
            // Free versions never load data, and a load that is already running blocks a second,
            // overlapping one.
            if (IsFreeVersion)
                return;
            
            if (IsInProgress)
                return;
            
            
            IsInProgress = true;
                
            
            SleepDayDiagramSegmentsCollection[] daysData = (await GetRawDataForDiagram(StartDate, descSorting: false))
                .Where(kvp => DateHelper.IsIntersected(StartDate, EndDate, kvp.Key))
                .Select(diagramItem => diagramItem.Value)
                .ToArray();

            // Clearing the old views and columns first keeps a reload from stacking new day views
            // on top of them.
            grdContent.Children.Clear();
            grdContent.ColumnDefinitions.Clear();
            
            FillDiagram(grdContent, daysData);

            LastUpdate = NodaTimeHelper.Now;
            
            IsInProgress = false;
        }


        private void FillDiagram(Grid grd, IReadOnlyList<SleepDayDiagramSegmentsCollection> segmentsDataCollection)
        {            
            grdScaleLeft.DaysCount  = segmentsDataCollection.Count;
            grdScaleRight.DaysCount = segmentsDataCollection.Count;
            
            
            for (int i = 0; i < segmentsDataCollection.Count; i++)
            {
                DiagramDayView diagramDayView = new DiagramDayView(segmentsDataCollection[i], segmentsDataCollection.Count);

                // Column i follows the day order, which is ascending because descSorting is false.
                Grid.SetColumn(diagramDayView, i);
                

                grd.Children.Add(diagramDayView);
            }
        }
    }
}
