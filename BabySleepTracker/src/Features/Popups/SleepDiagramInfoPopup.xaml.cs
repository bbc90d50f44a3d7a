/*
 * Builds a centered popup that describes one sleep or wake interval picked from a diagram. The
 * constructor sets the title detail to the date or date range. It then picks the heading, places,
 * tags and comment from the interval's runtime type, writes the time range with its duration, and
 * lists any events passed in. Places and tags are looked up in repository caches, and each section
 * with nothing to show is hidden.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Reports.Controls.Diagrams.Common;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepDiagramInfoPopup : PopupBase
    {
        /// <summary>
        /// Events are optional; a null or empty list hides the events stack.
        /// </summary>
        public SleepDiagramInfoPopup(ISleepOrWake sleepOrWake, IReadOnlyList<IEvent> events = null)
        {
            InitializeComponent();
            SetContentAppearance(ctrlContent);

            var start = sleepOrWake.Start;
            var end = sleepOrWake.EndOrNow();
            // Start and end on the same calendar date give one day; otherwise both days are
            // joined, as for a night sleep that crosses midnight.
            var adjust = start.Date == end.Date ? I18nHelper.DayMonthFull(start.DateTime) : $"{I18nHelper.DayMonthFull(start.DateTime)} - {I18nHelper.DayMonthFull(end.DateTime)}";
            ctrlTitle.Detail = adjust;

            // Only IWake and SleepDto are matched; any other ISleepOrWake leaves the title text
            // and the place, tag and comment sections as they are.
            switch (sleepOrWake)
            {
                case IWake _:
                    {
                        ctrlTitle.Text = LocalizedResources.Wake;
                        // Empty inputs make each Build method hide its section, since a wake has
                        // no places, tags or comment.
                        BuildPlaces(new List<string>());
                        BuildTags(new List<string>());
                        BuildComment(string.Empty);
                    }
                    break;
                case SleepDto sleepDto:
                    {
                        ctrlTitle.Text = StringManager.GetSleepTimeString(sleepDto.IsNight);
                        BuildPlaces(sleepDto.Places);
                        BuildTags(sleepDto.Tags);
                        BuildComment(sleepDto.Comment);
                    }
                    break;
            }

            // A bold primary span holds the time range, and a secondary span holds the duration in
            // parentheses.
            var formattedString = new FormattedString();
            var time = $"{I18nHelper.Time(start)} - {I18nHelper.Time(end)}";
            formattedString.Spans.Add(SpanFactory.Primary(time, FontSizes.Hint, FontAttributes.Bold));
            formattedString.Spans.Add(SpanFactory.Secondary($" ({StringManager.GetDurationString(sleepOrWake.Duration())})", FontSizes.Hint));
            lblInterval.FormattedText = formattedString;

            BuildEvents(events);
        }

        protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;

        private void BuildPlaces(IEnumerable<string> ids)
        {
            var list = new List<CommonTagModel>();
            foreach (var id in ids)
            {
                // An id that is missing from the cache is skipped, so a list whose ids are all
                // gone hides the section instead of showing blanks.
                if (!PlaceRepository.Cache.TryGetValue(id, out var place)) continue; // deleted place

                list.Add(new CommonTagModel(place));
            }

            if (list.Any())
            {
                BindableLayout.SetItemsSource(stkPlaces, list);
            }
            else
            {
                stkPlaces.IsVisible = false;
            }
        }

        private void BuildTags(IEnumerable<string> ids)
        {
            var list = new List<CommonTagModel>();
            foreach (var id in ids)
            {
                if (!TagRepository.Cache.TryGetValue(id, out var tag)) continue; // deleted tag

                list.Add(new CommonTagModel(tag));
            }

            if (list.Any())
            {
                BindableLayout.SetItemsSource(ctrlTags, list);
            }
            else
            {
                ctrlTags.IsVisible = false;
            }
        }

        private void BuildEvents(IReadOnlyList<IEvent> events)
        {
            // Events are added in list order, and no sorting happens here.
            if (events != null && events.Any())
            {
                for (var i = 0; i < events.Count; i++)
                {
                    var evt = events[i];
                    stkEvents.Children.Add(new SimpleEventWidget(evt));

                    // ElementAtOrDefault yields null past the last item, so no gap is ever added
                    // after the final event.
                    var nextEvt = events.ElementAtOrDefault(i + 1);
                    // A gap widget goes in only when the next event starts strictly after this one
                    // ends (or starts, if it has no end), after both times pass through
                    // TrimSeconds. An end of 10:05 and a next start of 10:20 gives a gap, while
                    // touching or overlapping events get none.
                    if (nextEvt != null && (nextEvt.Start.TrimSeconds() - evt.EndOrStart().TrimSeconds()).IsGreatThanZero())
                    {
                        var gap = new EventGapDto(evt.EndOrStart().TrimSeconds(), nextEvt.Start.TrimSeconds());
                        stkEvents.Children.Add(new SimpleGapWidget(gap));
                    }
                }
            }
            else
            {
                stkEvents.IsVisible = false;
            }
        }

        private void BuildComment(string comment)
        {
            // A null or empty comment hides the label.
            lblComment.IsVisible = !string.IsNullOrEmpty(comment);
            lblComment.Text = comment;
        }
    }
}
