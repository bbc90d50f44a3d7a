/*
 * Builds a vertical timeline column as a Grid whose rows all use star heights, so each row's share
 * of the column equals its share of the total time. Setting DaySegments lays out a whole day in
 * hours (minutes / 60), with empty rows for gaps and end-of-day padding. Setting HoursSegments
 * lays out one slot scaled by MaxSegmentMinutes, with leading offsets and trailing padding. Both
 * builders first clear every child and row, so whichever of the two properties was set last
 * decides what the grid shows.
 */
using BabySleepTracker.Features.Reports.ViewModels.Diagram;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Models
{
    public sealed class DiagramDataLayout : Grid
    {
        public static readonly BindableProperty HoursSegmentsProperty = BindableProperty.Create(
            nameof(HoursSegments), typeof(IEnumerable<DiagramSegmentData>), typeof(DiagramDataLayout), null, BindingMode.OneWay);

        public static readonly BindableProperty DaySegmentsProperty = BindableProperty.Create(
            nameof(DaySegments), typeof(IEnumerable<DiagramSegmentData>), typeof(DiagramDataLayout), null, BindingMode.OneWay);

        /// <summary>
        /// Minutes that fill the whole column in the hour diagram. It is read only when
        /// HoursSegments is rebuilt, so changing it afterwards has no effect until that property is
        /// set again.
        /// </summary>
        public double MaxSegmentMinutes { get; set; } = 60d;

        public DiagramDataLayout()
        {
            // Rows must touch so that adjacent segments form one continuous column and spacing
            // does not distort the time scale.
            RowSpacing = 0d;
        }

        public IEnumerable<DiagramSegmentData> HoursSegments
        {
            get => (IEnumerable<DiagramSegmentData>)GetValue(HoursSegmentsProperty);
            set => SetValue(HoursSegmentsProperty, value);
        }

        public IEnumerable<DiagramSegmentData> DaySegments
        {
            get => (IEnumerable<DiagramSegmentData>)GetValue(DaySegmentsProperty);
            set => SetValue(DaySegmentsProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(DaySegments):
                    BuildDayDiagram();
                    break;
                case nameof(HoursSegments):
                    BuildHourDiagram();
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }

        private void BuildDayDiagram()
        {
            // Clearing before the null and empty checks means such input leaves an empty grid
            // rather than the previous diagram.
            Children.Clear();
            RowDefinitions.Clear();

            if (DaySegments is null)
            {
                return;
            }

            // Rows are appended in this order, so segments must be sorted by start for each gap to
            // measure the time between consecutive segments.
            var segments = DaySegments.OrderBy(x => x.Start).ToArray();
            if (!segments.Any())
            {
                return;
            }

            int currentRow = 0;
            TimeSpan lastEnd = TimeSpan.Zero;
            for (int i = 0; i < segments.Length; i++)
            {
                var item = segments[i];

                // None (no data) segments get no row. The time they cover is absorbed into the gap row
                // before the next real segment.
                if (item.SegmentType == DiagramSegmentTypeEnum.None)
                {
                    continue;
                }

                // A gap row fills the time between the previous end and this start. With lastEnd
                // at 00:00 and a segment from 01:30 to 06:00, the gap gets a 1.5-star row and the
                // segment a 4.5-star row.
                if (item.Start.TimeOfDay != lastEnd)
                {
                    double height = (item.Start.TimeOfDay - lastEnd).TotalMinutes / 60d;
                    // Overlapping times give a negative gap, which a star GridLength cannot take,
                    // so such gaps add no row.
                    if (height < 0)
                        height = 0d;

                    if (height > 0)
                    {
                        RowDefinitions.Add(new RowDefinition
                        {
                            Height = new GridLength(height, GridUnitType.Star)
                        });

                        currentRow++;
                        lastEnd = item.End.TimeOfDay;
                    }
                }

                var widget = new DiagramSegmentWidget(item)
                {
                    CornerRadius = (float)DeviceHelper.OnIdiom(2, 3)
                };

                widget.BindingContext = item;
                // Zero-length segments get neither a row nor a child, so currentRow advances only
                // for rows actually added and stays aligned with RowDefinitions.
                double widgetHeight = item.DurationInMinutes / 60d;
                if (widgetHeight < 0)
                    widgetHeight = 0d;

                if (widgetHeight > 0)
                {
                    RowDefinitions.Add(new RowDefinition
                    {
                        Height = new GridLength(widgetHeight, GridUnitType.Star)
                    });

                    SetRow(widget, currentRow);
                    Children.Add(widget);
                    currentRow++;
                    lastEnd = item.End.TimeOfDay;
                }

                // After the last segment with data, pad up to the end of day, so the column always
                // spans the whole day and stays on the same scale as the event overlay. Trailing None
                // segments are absorbed into this row.
                if (segments.Skip(i + 1).All(x => x.SegmentType == DiagramSegmentTypeEnum.None))
                {
                    if (item.End.TimeOfDay != OtherConstant.DayEnd)
                    {
                        // Measured in hours from this segment's end to OtherConstant.DayEnd, like
                        // every other row.
                        double emptyHeight = ((OtherConstant.DayEnd - item.End.TimeOfDay).TotalMinutes / 60d);
                        if (emptyHeight < 0)
                            emptyHeight = 0d;

                        if (emptyHeight > 0)
                        {
                            RowDefinitions.Add(new RowDefinition
                            {
                                Height = new GridLength(emptyHeight, GridUnitType.Star)
                            });
                        }
                    }
                }
            }
        }

        private void BuildHourDiagram()
        {
            Children.Clear();
            RowDefinitions.Clear();

            if (HoursSegments is null)
            {
                return;
            }

            var segments = HoursSegments.OrderBy(x => x.Start).ToArray();
            if (!segments.Any())
            {
                return;
            }

            int currentRow = 0;
            double lastEnd = 0;
            foreach (var item in segments)
            {
                // The offset is empty space before this segment within the slot; it gets its own
                // row and counts toward the filled minutes in lastEnd.
                if (item.EmptyOffset.HasValue)
                {
                    double emptyHeight = item.EmptyOffset.Value / MaxSegmentMinutes;
                    if (emptyHeight < 0)
                        emptyHeight = 0d;

                    RowDefinitions.Add(new RowDefinition
                    {
                        Height = new GridLength(emptyHeight, GridUnitType.Star)
                    });

                    currentRow++;
                    lastEnd += item.EmptyOffset.Value;
                }

                var widget = new DiagramSegmentWidget(item);
                // Unlike the day diagram, the widget and its row are added even when the height is
                // zero.
                double widgetHeight = item.DurationInMinutes / MaxSegmentMinutes;
                if (widgetHeight < 0)
                    widgetHeight = 0d;

                RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(widgetHeight, GridUnitType.Star)
                });

                widget.Row(currentRow);
                Children.Add(widget);
                currentRow++;
                lastEnd += item.DurationInMinutes;
            }

            // Pads the rest of the slot. With MaxSegmentMinutes 60, a 15-minute offset and a
            // 30-minute segment give rows of 0.25 and 0.5 stars, lastEnd 45, and a final 0.25-star
            // row. Nothing is added once lastEnd reaches the maximum.
            if (lastEnd < MaxSegmentMinutes)
            {
                double height = (MaxSegmentMinutes - lastEnd) / MaxSegmentMinutes;
                RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(height, GridUnitType.Star)
                });
            }
        }
    }
}
