/*
 * Builds the row view for one event: a time label, a colored category marker and a content label.
 * The constructor resolves the event's category through the dependency container. It then passes
 * the category to two static helpers that assemble FormattedString spans, each span colored
 * through a light/dark color pair.
 */
using State = BabySleepTracker.Resources.Colors;
using System;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
	public partial class EventBlockItemControl : ContentView
	{
		public EventBlockItemControl(EventDto eventItem)
		{
			// Must run before lblTime, bxCategory or lblContent are touched, since it creates
			// those named XAML elements.
			InitializeComponent();

            lblTime.FormattedText = GetFormattedTime(eventItem);

            var categoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
            var category = categoryRepository.Find(eventItem.CategoryId);
            // A missing category is tolerated: the marker keeps its XAML color and the content
            // label simply omits the category name.
            if(category != null)
            {
                bxCategory.LightDarkColor = new LightDarkModel(category.ColorLight, category.ColorDark);
            }

            lblContent.FormattedText = GetFormattedContent(eventItem, category);
        }

        private static FormattedString GetFormattedTime(EventDto e)
        {
            var formattedString = new FormattedString();

            // For a finished event the end time sits above the start time, separated by two line
            // breaks. For example, 21:30, a blank line, then 19:00 in bold.
            if (e.EndDate is not null)
            {
                formattedString.Spans.Add(new Span().Text(e.EndDate.Value.ToString("HH:mm"))
                    .Font(FontHelper.SecondaryTextFontSize, FontAttributes.None)
                    .TextColor(State.SecondaryTextLight, State.SecondaryTextDark));
                formattedString.Spans.Add(new LineBreak());
                formattedString.Spans.Add(new LineBreak());
            }

            // The start time is always shown and is the only bold span here.
            formattedString.Spans.Add(new Span().Text(e.StartDate.ToString("HH:mm"))
                .Font(FontHelper.SecondaryTextFontSize, FontAttributes.Bold)
                .TextColor(State.SecondaryTextLight, State.SecondaryTextDark));

            return formattedString;
        }

        private static FormattedString GetFormattedContent(EventDto e, EventCategoryDto? category)
        {
            var formattedString = new FormattedString();

            // With no category but an end date, the text begins directly with ": " followed by the
            // duration.
            if (category is not null)
            {
                formattedString.Spans.Add(new Span().Text(category.Text)
                    .Font(FontHelper.SecondaryTextFontSize, FontAttributes.Bold)
                    .TextColor(State.PrimaryTextLight, State.PrimaryTextDark));
            }

            if (e.EndDate is not null)
            {
                formattedString.Spans.Add(new Span().Text(": ")
                    .Font(FontHelper.SecondaryTextFontSize, FontAttributes.None)
                    .TextColor(State.PrimaryTextLight, State.PrimaryTextDark));

                // Duration is computed only once EndDate is known, so ongoing events show just the
                // category name.
                var duration = Data.Infrastructure.Helpers.TimeSpanHelper.GetDuration(e.StartDate, e.EndDate);
                var durationText = StringManager.GetHoursAndMinutesNominativeString(duration);
                
                formattedString.Spans.Add(new Span().Text(durationText)
                    .Font(FontHelper.SecondaryTextFontSize, FontAttributes.None)
                    .TextColor(State.SecondaryTextLight, State.SecondaryTextDark));
            }

            return formattedString;
        }
    }
}
