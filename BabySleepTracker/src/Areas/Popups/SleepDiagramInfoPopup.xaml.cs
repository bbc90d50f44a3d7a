/*
 * Builds a popup describing one segment of the sleep diagram. The constructor fills every control
 * once from the given segment: a title with the date, then place, tags and comment for sleep
 * segments only, then a formatted time interval with its duration, then the events inside the
 * segment. When days are not counted naturally, a segment cut from a longer parent period also
 * shows which side of midnight it lies on and the parent's total duration.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Areas.Reports.ViewModels.Diagram;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto;
using BabySleepTracker.Resources;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Extensions;

namespace BabySleepTracker.Areas.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepDiagramInfoPopup : PopupBase
    {
        public SleepDiagramInfoPopup(DiagramSegmentInfoBase segment)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the named controls such as ctrlContent
            // exist only after it runs.
            SetContentAppearance(ctrlContent);

            // A segment within one day shows a single date. One crossing days shows a range, e.g.
            // start on the 3rd and end on the 4th of May gives "03 - 04 May".
            var date = segment.Start.Date == segment.End.Date
                ? segment.Start.ToString(DateFormats.dd_MMMM)
                : $"{segment.Start:dd} - {segment.End:dd MMMM}";

            ctrlTitle.Detail = date;

            // Wake segments carry no place, tags or comment, so those sections are hidden.
            if (segment is WakeSegmentInfo)
            {
                ctrlTitle.Text = LocalizedResources.Wake;

                ctrlTags.IsVisible = false;
                stkPlaces.IsVisible = false;
                lblComment.IsVisible = false;
            }
            else if (segment is SleepSegmentInfo sleepInfo)
            {
                ctrlTitle.Text = sleepInfo.IsNight
                    ? LocalizedResources.NightSleep
                    : LocalizedResources.DaySleep;

                // The second place is shown only after a first place, joined by " - ". If Place is
                // empty, PlaceSecond is ignored and the places row is hidden.
                if (!string.IsNullOrEmpty(sleepInfo.Place))
                {
                    var builder = new StringBuilder(sleepInfo.Place);

                    if (!string.IsNullOrEmpty(sleepInfo.PlaceSecond))
                    {
                        builder.Append(" - ");
                        builder.Append(sleepInfo.PlaceSecond);
                    }

                    var placeControl = new CommonTagControl
                    {
                        Text = builder.ToString(),
                        ColorModel = new LightDarkModel("#C7A5D0", "#AC78A7")
                    };

                    stkPlaces.Children.Add(placeControl);
                }
                else
                {
                    stkPlaces.IsVisible = false;
                }

                // The capacity of 10 only preallocates; the list grows for more tags.
                var collection = new List<CommonTagModel>(10);

                // A null Tags list is treated the same as an empty one.
                if (sleepInfo.Tags?.Any() == true)
                {
                    collection.AddRange(sleepInfo.Tags.Select(x => new CommonTagModel
                    (
                        x.DbId,
                        x.Text,
                        new LightDarkModel(x.ColorLight, x.ColorDark)
                    )));
                }

                if (collection.Any())
                {
                    BindableLayout.SetItemsSource(ctrlTags, collection);
                }
                else
                {
                    ctrlTags.IsVisible = false;
                }

                // Text is assigned even when empty; visibility alone decides whether the label
                // shows.
                lblComment.IsVisible = !string.IsNullOrEmpty(sleepInfo.Comment);
                lblComment.Text = sleepInfo.Comment;
            }

            var time = new FormattedString();
            time.Spans.Add(new Span
            {
                Text = $"{segment.Start:HH:mm} - {segment.End:HH:mm}",
            }.Font(size: FontHelper.SecondaryTextFontSize, attributes: FontAttributes.Bold)
            .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

            var duration = TimeSpanHelper.GetDuration(segment.Start, segment.End);

            // Opens a parenthesis that every branch below must close, either with ")" alone or
            // inside its midnight label.
            time.Spans.Add(SpanBuilderFacade.CreateSecondarySpan(" (" + StringManager.GetDurationString(duration)));

            if (AppSettings.DayCalculation == DayCalculationType.Natural)
            {
                time.Spans.Add(SpanBuilderFacade.CreateSecondarySpan(")"));
            }
            else
            {
                // In this mode the segment may be one part of a parent period split at midnight. A
                // start differing from the parent's start marks the later part. An end differing
                // from the parent's end marks the earlier part. Both add a second line with the
                // parent's full duration.
                if (segment.Start != segment.ParentStart)
                {
                    time.Spans.Add(SpanBuilderFacade.CreateSecondarySpan($" {LocalizedResources.AfterMidnight})"));

                    var totalDuration = TimeSpanHelper.GetDuration(segment.ParentStart, segment.ParentEnd);

                    time.Spans.Add(new LineBreak());
                    time.Spans.Add(SpanBuilderFacade.CreateSecondarySpan($"{LocalizedResources.Total}: {StringManager.GetDurationString(totalDuration)}"));
                }
                else if (segment.End != segment.ParentEnd)
                {
                    time.Spans.Add(SpanBuilderFacade.CreateSecondarySpan($" {LocalizedResources.BeforeMidnight})"));

                    var totalDuration = TimeSpanHelper.GetDuration(segment.ParentStart, segment.ParentEnd);

                    time.Spans.Add(new LineBreak());
                    time.Spans.Add(SpanBuilderFacade.CreateSecondarySpan($"{LocalizedResources.Total}: {StringManager.GetDurationString(totalDuration)}"));
                }
                else
                {
                    time.Spans.Add(SpanBuilderFacade.CreateSecondarySpan(")"));
                }
            }

            lblInterval.FormattedText = time;

            // Each event is given this segment's own bounds, not the parent's, as its ParentStart
            // and ParentEnd. Null or empty Events hides the block.
            if (segment.Events?.Any() == true)
            {
                ctrlEvents.Items = segment.Events.Select(x => new EventBlockItem
                {
                    Event = x,
                    ParentStart = segment.Start,
                    ParentEnd = segment.End
                })
                .ToArray();
            }
            else
            {
                ctrlEvents.IsVisible = false;
            }
        }

        /// <summary>
        /// Centres the popup vertically instead of using the base class placement.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions()
        {
            return LayoutOptions.Center;
        }
    }
}
