/*
 * Draws each event as a rounded Border on an AbsoluteLayout that stands for one day, with its
 * height mapped to 1440 minutes. It rebuilds when Events changes and on every size change, but
 * only once the layout has a positive width and height, because positions are pixel values derived
 * from Height. Items in Events that are not IEvent are skipped. Events without an end, events
 * crossing midnight and very short events get adjusted bounds so they stay visible and within the
 * day given by CurrentDate.
 */
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Models
{
    public sealed class DiagramEventsLayout : AbsoluteLayout
    {
        public static readonly BindableProperty EventsProperty = BindableProperty.Create(
            nameof(Events), typeof(IEnumerable<IEventOrGap>), typeof(DiagramEventsLayout));

        public DiagramEventsLayout() : base()
        {
            SizeChanged += OnSizeChanged;
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            Build();
        }

        /// <summary>
        /// Compared with each event's Start.Date, so it needs a midnight time part for the
        /// crossing-midnight case to match the start day.
        /// </summary>
        public DateTime CurrentDate { private get; set; }

        public IEnumerable<IEventOrGap> Events
        {
            get => (IEnumerable<IEventOrGap>)GetValue(EventsProperty);
            set => SetValue(EventsProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Events))
            {
                Build();
            }

            base.OnPropertyChanged(propertyName);
        }

        private void Build()
        {
            // Returning before Children.Clear leaves any earlier borders in place until a size
            // change rebuilds them.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            Children.Clear();

            if (Events is null)
            {
                return;
            }

            // One pixel scale for the whole day: a 720-pixel-high layout gives 0.5 pixels per
            // minute.
            double oneMinuteHeight = Height / 1440d;
            foreach (var item in Events.OfType<IEvent>().OrderBy(x => x.Start).ToArray())
            {
                double top;
                double bottom;
                if (!item.End.HasValue)
                {
                    // An event with no end is shown as a 14-minute band centred on its start.
                    top = HeightInPx(item.Start.TimeOfDay - TimeSpan.FromMinutes(7), oneMinuteHeight);
                    bottom = HeightInPx(item.Start.TimeOfDay + TimeSpan.FromMinutes(7), oneMinuteHeight);
                }
                else if (item.IsCrossingMidnight())
                {
                    // Only the part on CurrentDate is drawn: from start to DayEnd on the start
                    // day, otherwise from DayStart to the end time.
                    if (item.Start.Date == CurrentDate)
                    {
                        top = HeightInPx(item.Start.TimeOfDay, oneMinuteHeight);
                        bottom = HeightInPx(OtherConstant.DayEnd, oneMinuteHeight);
                    }
                    else
                    {
                        top = HeightInPx(OtherConstant.DayStart, oneMinuteHeight);
                        bottom = HeightInPx(item.End.Value.TimeOfDay, oneMinuteHeight);
                    }
                }
                else
                {
                    var duration = item.Duration();
                    if (duration.TotalMinutes > 14)
                    {
                        top = HeightInPx(item.Start.TimeOfDay, oneMinuteHeight);
                        bottom = HeightInPx(item.End.Value.TimeOfDay, oneMinuteHeight);
                    }
                    else
                    {
                        // Shorter events are widened to about 14 minutes. A 4-minute event gets
                        // (14 − 4) / 2 = 5 minutes on each side; for a 3.5-minute event, 10.5
                        // truncates to 10, giving 5 each side and a 13.5-minute band.
                        int fixDuration = ((int)(14d - duration.TotalMinutes)) / 2;

                        top = HeightInPx(item.Start.TimeOfDay - TimeSpan.FromMinutes(fixDuration), oneMinuteHeight);
                        bottom = HeightInPx(item.End.Value.TimeOfDay + TimeSpan.FromMinutes(fixDuration), oneMinuteHeight);
                    }
                }

                var widget = new Border
                {
                    InputTransparent = true,
                    CornerRadius = 3
                };

                // Events whose category is not in the cache keep the default background.
                if (EventCategoryRepository.Cache.TryGetValue(item.CategoryId, out var category))
                {
                    widget.SetAppThemeColor(BackgroundColorProperty, Color.FromHex(category.ColorLight), Color.FromHex(category.ColorDark));
                }

                widget.SetAppThemeColor(Frame.BorderColorProperty, Colors.PageDark, Colors.PageLight);

                // Each border spans the full width; only its vertical position and height encode
                // time.
                var rectangle = new Rectangle(0, top, Width, bottom - top);
                SetLayoutBounds(widget, rectangle);

                Children.Add(widget);
            }
        }

        private static double HeightInPx(TimeSpan timeSpan, double oneMinuteHeight)
        {
            return timeSpan.TotalMinutes * oneMinuteHeight;
        }
    }
}
