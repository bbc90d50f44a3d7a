/*
 * Builds one day's row of a sleep diagram from a segment collection and a day number. The
 * constructor stores both, then fills the child controls declared in XAML. The title gets the
 * count, date and colour. A background layer gets fixed night/day/night bands, the data layer gets
 * the recorded segments, and the events layer gets the date and events.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Areas.Reports.ViewModels.Diagram;
using BabySleepTracker.Const;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Reports.Controls.DiagramWithEvents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagramWithEventsDayControl : Grid
    {
        #region Private fields
        
        private readonly SleepDayDiagramSegmentsCollection _dataSegments;
        private readonly int _count;

        #endregion

        #region Constructor

        public DiagramWithEventsDayControl(
            SleepDayDiagramSegmentsCollection dataSegments,
            int count)
        {
            // Must run before DrawDiagram, since it creates the child controls that DrawDiagram
            // assigns to.
            InitializeComponent();

            _dataSegments = dataSegments;
            _count = count;
        
            DrawDiagram();
        }

        #endregion

        #region Private methods

        private void DrawDiagram()
        {
            ctrlTitle.DayCount = _count;
            ctrlTitle.Date = _dataSegments.Date;
            ctrlTitle.DayColor = _dataSegments.DayColor;

            grdLayout.Segments = GetLayoutSegments(_dataSegments.Date);
            
            grdData.Segments2 = _dataSegments.Segments;

            grdEvents.CurrentDate = _dataSegments.Date;
            grdEvents.Events = _dataSegments.Events;
        }

        /// <summary>
        /// Returns three bands: night from midnight to the day start, day from start to end, and
        /// night from the end to OtherConstant.DayEnd. The first band uses date.Date, but the
        /// others add offsets to date itself.
        /// </summary>
        private static IEnumerable<DiagramDataSegment> GetLayoutSegments(DateTime date)
        {
            var dayStart = date.Add(NightTimeHelper.DayTimeStart);
            var dayEnd = date.Add(NightTimeHelper.DayTimeEnd);

            return new[]
            {
                new DiagramDataSegment(DiagramSegmentTypeEnum.NightSleep, date.Date, dayStart),
                new DiagramDataSegment(DiagramSegmentTypeEnum.DaySleep, dayStart, dayEnd),
                new DiagramDataSegment(DiagramSegmentTypeEnum.NightSleep, dayEnd, date.Add(OtherConstant.DayEnd)),
            };
        }

        #endregion
    }
}
