/*
 * Builds one day column of the hours diagram: a title, then 24 hour rows, each a
 * HoursDiagramHourWidget given that hour's background pieces and sleep pieces. GetLayoutSegments
 * splits each hour into night and day background around DayTimeHelper.DayTimeStart and DayTimeEnd.
 * GetDataSegments cuts the day's recorded segments into the parts that fall inside each hour. Both
 * dictionaries are keyed 0 to 23 with every hour present, which the constructor's direct indexing
 * depends on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Reports.ViewModels.Diagram;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.HoursDiagram
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HoursDiagramDayWidget : Grid
    {
        public HoursDiagramDayWidget(SleepDayDiagramSegmentsCollection data, int count)
        {
            InitializeComponent();

            // The title properties are assigned before Build() is called, so the title is built
            // from this day's count, date and color.
            ctrlTitle.DayCount = count;
            ctrlTitle.Date = data.Date;
            ctrlTitle.DayColor = data.DayColor;
            ctrlTitle.Build();

            var layoutSegments = GetLayoutSegments(data.Date);
            var dataSegments = GetDataSegments(data);

            for (int hour = 0; hour < 24; hour++)
            {
                var item = new HoursDiagramHourWidget(layoutSegments[hour], dataSegments[hour]);

                // Rows are offset by one, so hour 0 lands in row 1 and hour 23 in row 24.
                SetRow(item, hour + 1);

                Children.Add(item);
            }
        }

        private static IDictionary<int, IEnumerable<DiagramSegmentData>> GetLayoutSegments(DateTime date)
        {
            var eventsForHours = new Dictionary<int, IEnumerable<DiagramSegmentData>>();
            for (int hour = 0; hour < 24; hour++)
            {
                var hourTimeStart = new TimeSpan(hour, 0, 0);
                var hourTimeEnd = new TimeSpan(hour + 1, 0, 0);

                // The last hour ends at OtherConstant.DayEnd instead of a 24-hour TimeSpan, so its
                // end is built from that constant on the same date.
                if (hour == 23)
                {
                    hourTimeEnd = OtherConstant.DayEnd;
                }

                var hourStart = date.Date.Add(hourTimeStart);
                var hourEnd = date.Date.Add(hourTimeEnd);

                var events = new List<DiagramSegmentData>();

                var isNightStartHour = TimeSpanHelper.In(hourTimeStart, hourTimeEnd, DayTimeHelper.DayTimeStart);
                var isNightEndHour = TimeSpanHelper.In(hourTimeStart, hourTimeEnd, DayTimeHelper.DayTimeEnd);

                // The hour holding DayTimeStart is night up to that moment and day after it; if
                // DayTimeStart were 07:30, hour 7 would give night 07:00–07:30 and day
                // 07:30–08:00.
                if (isNightStartHour)
                {
                    var nightEnd = date.Add(DayTimeHelper.DayTimeStart);

                    events.Add(new DiagramSegmentData(DiagramSegmentTypeEnum.NightSleep, hourStart, nightEnd));
                    events.Add(new DiagramSegmentData(DiagramSegmentTypeEnum.DaySleep, nightEnd, hourEnd));
                }
                else if (isNightEndHour)
                {
                    var dayEnd = date.Add(DayTimeHelper.DayTimeEnd);

                    events.Add(new DiagramSegmentData(DiagramSegmentTypeEnum.DaySleep, hourStart, dayEnd));
                    events.Add(new DiagramSegmentData(DiagramSegmentTypeEnum.NightSleep, dayEnd, hourEnd));
                }
                else
                {
                    // Hours with no boundary inside count as night when either their start or
                    // their end falls in night time.
                    var isNightTime = DayTimeHelper.IsNightTime(hourTimeStart) || DayTimeHelper.IsNightTime(hourTimeEnd);

                    var eventType = isNightTime ? DiagramSegmentTypeEnum.NightSleep : DiagramSegmentTypeEnum.DaySleep;

                    events.Add(new DiagramSegmentData(eventType, hourStart, hourEnd));
                }

                eventsForHours.Add(hour, events);
            }

            return eventsForHours;
        }

        private IDictionary<int, IEnumerable<DiagramSegmentData>> GetDataSegments(SleepDayDiagramSegmentsCollection segmentsDataCollection)
        {
            // Sorting by start keeps the pieces within each hour in time order.
            var segments = segmentsDataCollection.Segments
                .OrderBy(x => x.Start)
                .ToArray();

            var diagramDataSegments = new Dictionary<int, IEnumerable<DiagramSegmentData>>();

            var date = segmentsDataCollection.Date.Date;

            for (int hour = 0; hour < 24; hour++)
            {
                var eventsData = new List<DiagramSegmentData>();

                var hourStart = new TimeSpan(hour, 0, 0);
                var hourEnd = new TimeSpan(hour + 1, 0, 0);

                var start = date.Add(hourStart);
                var end = date.Add(hourEnd);

                foreach (var dataSegment in segments)
                {
                    // Seconds are dropped, and an end equal to DayEnd is mapped to 24:00 so a
                    // segment running to the end of the day counts as ending with hour 23.
                    var segmentStart = new TimeSpan(dataSegment.Start.Hour, dataSegment.Start.Minute, 0);
                    var segmentEnd = dataSegment.End.TimeOfDay == OtherConstant.DayEnd 
                        ? new TimeSpan(24, 0, 0) 
                        : new TimeSpan(dataSegment.End.Hour, dataSegment.End.Minute, 0);
                    
                    var isStartInTimeSpan = TimeSpanHelper.In(hourStart, hourEnd, segmentStart);
                    var isEndInTimeSpan = TimeSpanHelper.In(hourStart, hourEnd, segmentEnd);

                    // When any segment starts or ends inside this hour, all segments touching the
                    // hour are cut into pieces in one pass.
                    if (isStartInTimeSpan || isEndInTimeSpan)
                    {
                        var hourSegments = segments
                            .Where(x => TimeSpanHelper.In(hourStart, hourEnd, x.Start.TimeOfDay, true) || TimeSpanHelper.In(hourStart, hourEnd, x.End.TimeOfDay, true))
                            .OrderBy(x => x.Start)
                            .ToArray();

                        for (int i = 0; i < hourSegments.Length; i++)
                        {
                            var innerSegment = hourSegments[i];
                            TimeSpan innerEnd;
                            TimeSpan innerStart;

                            int? emptyOffset = null;

                            if (i == 0)
                            {
                                // The first piece is clamped to the hour on both sides;
                                // EmptyOffset keeps the minutes between the hour start and the
                                // piece start, so a piece starting at 10:20 gets an offset of 20.
                                innerEnd = innerSegment.End.TimeOfDay > hourEnd ? hourEnd : innerSegment.End.TimeOfDay;
                                innerStart = innerSegment.Start.TimeOfDay > hourStart ? innerSegment.Start.TimeOfDay : hourStart;

                                if (innerStart.Minutes > 0)
                                {
                                    emptyOffset = innerStart.Minutes;
                                }
                            }
                            else if (i == hourSegments.Length - 1)
                            {
                                // The last piece is clamped to the end of the hour, and reaches
                                // it when it ends at the end of the day or runs past midnight.
                                innerStart = innerSegment.Start.TimeOfDay;
                                innerEnd = innerSegment.End.TimeOfDay > hourEnd || innerSegment.End.TimeOfDay < innerStart || innerSegment.End.TimeOfDay == OtherConstant.DayEnd
                                    ? hourEnd
                                    : innerSegment.End.TimeOfDay;
                            }
                            else
                            {
                                // Middle pieces lie wholly inside the hour and are kept as
                                // recorded.
                                innerEnd = hourSegments[i].End.TimeOfDay;
                                innerStart = innerSegment.Start.TimeOfDay;
                            }

                            // Several segments in one hour each trigger the same pass, so a piece
                            // whose start and end are already in the list is skipped instead of
                            // being added twice.
                            var item =
                                eventsData.FirstOrDefault(
                                    x => x.Start.TimeOfDay == innerStart && x.End.TimeOfDay == innerEnd);
                            if (item != null)
                            {
                                continue;
                            }

                            item = new DiagramSegmentData(innerSegment.SegmentType, segmentsDataCollection.Date.Date.Add(innerStart), segmentsDataCollection.Date.Date.Add(innerEnd))
                            {
                                EmptyOffset = emptyOffset,
                                Parent = innerSegment.Parent,
                                IsHoursDiagram = true
                            };

                            eventsData.Add(item);
                        }
                    }
                    else if(segmentStart == hourStart && segmentEnd == hourEnd)
                    {
                        eventsData.Add(new DiagramSegmentData(dataSegment.SegmentType, start, end) { Parent = dataSegment.Parent, IsHoursDiagram = true });
                    }
                    else if (TimeSpanHelper.IsIntersected(segmentStart, segmentEnd, hourStart, hourEnd))
                    {
                        eventsData.Add(new DiagramSegmentData(dataSegment.SegmentType, start, end) { Parent = dataSegment.Parent, IsHoursDiagram = true });
                    }
                }

                // Every hour gets an entry, with an empty list when no segment touches it.
                diagramDataSegments.Add(hour, eventsData);
            }

            return diagramDataSegments;
        }
    }
}
