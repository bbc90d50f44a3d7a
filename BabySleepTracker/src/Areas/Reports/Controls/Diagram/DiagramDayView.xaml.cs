/*
 * Builds one day column of the sleep diagram: a title and 24 hourly rows, each a
 * DiagramHourControl given two segment lists keyed by hour. GetLayoutSegments splits every hour
 * into day and night background pieces at the NightTimeHelper boundaries, and GetDataSegments cuts
 * the day's sleep segments into per-hour pieces. The constructor indexes both dictionaries
 * directly, so it relies on each method adding every key from 0 to 23, which both loops do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Areas.Reports.ViewModels.Diagram;

namespace BabySleepTracker.Areas.Reports.Controls.Diagram
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagramDayView : Grid
    {
        public DiagramDayView(SleepDayDiagramSegmentsCollection data, int count)
        {
            this.InitializeComponent();

            this.ctrlTitle.DayCount = count;
            this.ctrlTitle.Date = data.Date;
            this.ctrlTitle.DayColor = data.DayColor;

            IDictionary<int, IEnumerable<DiagramDataSegment>> layoutSegments = GetLayoutSegments(data.Date);

            IDictionary<int, IEnumerable<DiagramDataSegment>> dataSegments = GetDataSegments(data);

            for (int hour = 0; hour < 24; hour++)
            {
                DiagramHourControl control = new()
                {
                    LayoutSegments = layoutSegments[hour],
                    DataSegments = dataSegments[hour]
                };
                control.UpdateControl();
                // Rows are shifted by one, so hour 0 goes in row 1 and hour 23 in row 24; no hour
                // control uses row 0.
                Grid.SetRow(control, hour + 1);
                this.Children.Add(control);
            }
        }

        /// <summary>
        /// Returns one list per hour with either a single background piece or two pieces split at a
        /// day-time boundary.
        /// </summary>
        private static IDictionary<int, IEnumerable<DiagramDataSegment>> GetLayoutSegments(DateTime date)
        {
            Dictionary<int, IEnumerable<DiagramDataSegment>> layoutSegments = new();

            for (int i = 0; i < 24; i++)
            {
                TimeSpan hourStart = new TimeSpan(i, 0, 0);
                TimeSpan hourEnd = new TimeSpan(i + 1, 0, 0);
                // The last hour stops at 23:59:59 instead of 24:00, so that hourEndDate stays on
                // the same calendar date rather than rolling over to the next midnight.
                if (i == 23)
                {
                    hourEnd = new TimeSpan(23, 59, 59);
                }

                DateTime hourStartDate = date.Date + hourStart;
                DateTime hourEndDate = date.Date + hourEnd;

                List<DiagramDataSegment> hourSegments = new ();


                // If a boundary such as 07:30 falls inside hour 7, that hour becomes night
                // 07:00–07:30 and then day 07:30–08:00. The DayTimeEnd branch gives the reverse
                // order.
                if (TimeSpanHelper.IsIntersectedWithoutBounds(hourStart, hourEnd, NightTimeHelper.DayTimeStart))
                {
                    DateTime startDate = date.Add(NightTimeHelper.DayTimeStart);
                    hourSegments.Add(new DiagramDataSegment(DiagramSegmentTypeEnum.NightSleep, hourStartDate, startDate));
                    hourSegments.Add(new DiagramDataSegment(DiagramSegmentTypeEnum.DaySleep, startDate, hourEndDate));
                }
                else if (TimeSpanHelper.IsIntersectedWithoutBounds(hourStart, hourEnd, NightTimeHelper.DayTimeEnd))
                {
                    DateTime endDate = date.Add(NightTimeHelper.DayTimeEnd);
                    hourSegments.Add(new DiagramDataSegment(DiagramSegmentTypeEnum.DaySleep, hourStartDate, endDate));
                    hourSegments.Add(new DiagramDataSegment(DiagramSegmentTypeEnum.NightSleep, endDate, hourEndDate));
                }
                else
                {
                    // An hour without a boundary inside it is day only when neither its start nor
                    // its end is night time.
                    DiagramSegmentTypeEnum type =
                            !NightTimeHelper.IsNightTime(hourStart) && !NightTimeHelper.IsNightTime(hourEnd)
                            ? DiagramSegmentTypeEnum.DaySleep : DiagramSegmentTypeEnum.NightSleep;
                    hourSegments.Add(new DiagramDataSegment(type, hourStartDate, hourEndDate));
                }

                layoutSegments.Add(i, hourSegments);
            }

            return layoutSegments;
        }

        /// <summary>
        /// Returns one list per hour of sleep pieces clipped to that hour, each marked
        /// IsHoursDiagram and carrying its parent's id and bounds.
        /// </summary>
        private IDictionary<int, IEnumerable<DiagramDataSegment>> GetDataSegments(SleepDayDiagramSegmentsCollection segmentsDataCollection)
        {
            DiagramDataSegment[] collection = segmentsDataCollection.Segments.OrderBy(x => x.Start).ToArray();
            Dictionary<int, IEnumerable<DiagramDataSegment>> layoutSegments = new();
            DateTime currentDate = segmentsDataCollection.Date.Date;

            for (int i = 0; i < 24; i++)
            {
                List<DiagramDataSegment> hourSegments = new();

                TimeSpan hourStart = new TimeSpan(i, 0, 0);
                TimeSpan hourEnd = new TimeSpan(i + 1, 0, 0);

                DateTime hourStartDate = currentDate.Add(hourStart);
                DateTime hourEndDate = currentDate.Add(hourEnd);

                foreach (var segment in collection)
                {
                    // Seconds are dropped. An end equal to Const.OtherConstant.DayEnd is treated
                    // as 24:00, so a segment that runs to the end of the day still reaches the end
                    // of hour 23.
                    TimeSpan segmentStart = new TimeSpan(segment.Start.Hour, segment.Start.Minute, 0);
                    TimeSpan segmentEnd = segment.End.TimeOfDay == Const.OtherConstant.DayEnd ? new TimeSpan(24, 0, 0) : new TimeSpan(segment.End.Hour, segment.End.Minute, 0);
                   
                    // A segment whose start or end falls inside this hour causes the hour to be
                    // rebuilt from every segment whose raw start or end touches it.
                    if (
                        TimeSpanHelper.IsIntersectedWithoutBounds(hourStart, hourEnd, segmentStart) ||
                        TimeSpanHelper.IsIntersectedWithoutBounds(hourStart, hourEnd, segmentEnd))
                    {
                        DiagramDataSegment[] hourCollection = collection
                            .Where(x => TimeSpanHelper.IsIntersected(hourStart, hourEnd, x.Start.TimeOfDay) || TimeSpanHelper.IsIntersected(hourStart, hourEnd, x.End.TimeOfDay))
                            .OrderBy(x => x.Start)
                            .ToArray();

                        for (int j = 0; j < hourCollection.Length; j++)
                        {
                            TimeSpan end;
                            TimeSpan start;
                            DiagramDataSegment hourSegment = hourCollection[j];
                            int? emptyOffset = null;


                            // The first piece is clipped on both sides. A segment 10:15–10:45 in
                            // hour 10 keeps its start, and EmptyOffset becomes 15, the blank
                            // minutes before it. A segment 09:30–10:20 is clamped to 10:00–10:20
                            // with no offset.
                            if (j == 0)
                            {
                                end = hourSegment.End.TimeOfDay > hourEnd ? hourEnd : hourSegment.End.TimeOfDay;
                                start = hourSegment.Start.TimeOfDay > hourStart ? hourSegment.Start.TimeOfDay : hourStart;
                                if (start.Minutes > 0)
                                {
                                    emptyOffset = start.Minutes;
                                }
                            }
                            else if (j == hourCollection.Length - 1)
                            {
                                // The last piece is clipped only at the hour end. In hour 10, a
                                // segment 10:40–12:00 becomes 10:40–11:00.
                                end = hourSegment.End.TimeOfDay > hourEnd ? hourEnd : hourSegment.End.TimeOfDay;
                                start = hourSegment.Start.TimeOfDay;
                            }
                            else
                            {
                                // Middle pieces lie between the first and last pieces, so they are
                                // used as they are.
                                end = hourCollection[j].End.TimeOfDay;
                                start = hourSegment.Start.TimeOfDay;
                            }

                            // Every segment inside the hour re-enters this branch and rebuilds the
                            // same pieces. This lookup by start and end time keeps each piece from
                            // being added more than once.
                            DiagramDataSegment createSegment = hourSegments
                                .FirstOrDefault(x => x.Start.TimeOfDay == start && x.End.TimeOfDay == end);
                            if (createSegment == null)
                            {
                                createSegment = new DiagramDataSegment(hourSegment.Type, currentDate.Date.Add(start), currentDate.Date.Add(end))
                                {
                                    EmptyOffset = emptyOffset,
                                    ParentId = hourSegment.ParentId,
                                    ParentStart = hourSegment.ParentStart,
                                    ParentEnd = hourSegment.ParentEnd,
                                    IsHoursDiagram = true                                  
                                };
                                hourSegments.Add(createSegment);
                            }
                        }
                    }
                    else if (segmentStart == hourStart && segmentEnd == hourEnd)
                    {
                        // A segment that exactly matches the hour becomes one full-hour piece.
                        hourSegments.Add(new DiagramDataSegment(segment.Type, hourStartDate, hourEndDate) { ParentId = segment.ParentId, ParentStart = segment.ParentStart, ParentEnd = segment.ParentEnd, IsHoursDiagram = true });
                    }
                    else if (TimeSpanHelper.IsIntersected(segmentStart, segmentEnd, hourStart, hourEnd))
                    {
                        // A segment that spans the whole hour, with both ends outside it, also
                        // becomes a full-hour piece.
                        hourSegments.Add(new DiagramDataSegment(segment.Type, hourStartDate, hourEndDate) { ParentId = segment.ParentId, ParentStart = segment.ParentStart, ParentEnd = segment.ParentEnd, IsHoursDiagram = true });
                    }
                }

                // Each hour gets a key even when its list is empty, which keeps the constructor's
                // lookups valid.
                layoutSegments.Add(i, hourSegments);
            }

            return layoutSegments;
        }
    }
}
