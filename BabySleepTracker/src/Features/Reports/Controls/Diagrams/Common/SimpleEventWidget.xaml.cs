/*
 * Renders one logged event as a tinted card. The constructor resolves the event's category from
 * EventCategoryRepository's shared cache, colors the bar and background from that category, sets
 * the day/night marker and fills the label through GetEventContent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleEventWidget : ContentView
    {
        public SimpleEventWidget(IEvent dto)
        {
            InitializeComponent();

            // The same category object supplies the colors here and the label text below.
            EventCategoryRepository.Cache.TryGetValue(dto.CategoryId, out var category);

            bxCategory.LightDarkColor = category.ColorModel;

            // SetAppThemeColor registers separate light and dark values, so the background
            // switches with the app theme without rebuilding the widget.
            brdContent.SetAppThemeColor(BackgroundColorProperty,
                category.ColorModel.Light.WithAlpha(24),
                category.ColorModel.Dark.WithAlpha(48));

            bxDayNight.IsNight = dto.IsNight;

            lblContent.FormattedText = GetEventContent(dto, category);
        }

        /// <summary>
        /// Example: an event from 09:00 to 09:30 gives bold "09:00 - 09:30", a secondary "
        /// (duration)", two line breaks, then the category name. With no End it gives "09:00", a
        /// space and the category name on one line.
        /// </summary>
        private static FormattedString GetEventContent(IEvent dto, EventCategoryDto category)
        {
            var str = new FormattedString();

            var start = I18nHelper.Time(dto.Start);

            if (dto.End is not null)
            {
                start += $" - {I18nHelper.Time(dto.End.Value)}";
            }

            str.Spans.Add(SpanFactory.Primary(start, FontSizes.Hint, FontAttributes.Bold));

            var addBreak = false;

            if (dto.End is not null)
            {
                addBreak = true;

                var duration = $" ({StringManager.GetDurationString(dto.Duration(), false)})";

                str.Spans.Add(SpanFactory.Secondary(duration, FontSizes.Hint));
            }

            if (addBreak)
            {
                str.Spans.Add(new LineBreak());
                str.Spans.Add(new LineBreak());
            }
            else
            {
                str.Spans.Add(SpanFactory.Primary(" ", FontSizes.Hint));
            }

            str.Spans.Add(SpanFactory.Primary(category.Text, FontSizes.Hint));

            return str;
        }
    }
}
