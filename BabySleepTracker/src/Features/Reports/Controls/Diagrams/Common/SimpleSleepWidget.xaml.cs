/*
 * Renders one sleep period as a card whose background tint comes from Colors.ColorForTime, so
 * night and day sleeps differ in color. Its label shows the bold time range followed by the
 * duration in secondary text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Factories;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleSleepWidget : Border
    {
        public SimpleSleepWidget(ISleep sleep)
        {
            InitializeComponent();

            imgDayNight.IsNight = sleep.IsNight;

            var (light, dark) = Colors.ColorForTime(sleep.IsNight);

            this.SetAppThemeColor(BackgroundColorProperty,
                light.WithAlpha(24),
                dark.WithAlpha(48));

            var start = sleep.Start;
            // Unlike the event widget, the range is always printed, with the end taken from
            // EndOrNow.
            var end = sleep.EndOrNow();

            var str = new FormattedString();

            var s = $"{ I18nHelper.Time(start)} - { I18nHelper.Time(end) }";
            str.Spans.Add(SpanFactory.Primary(s, FontSizes.Hint, FontAttributes.Bold));

            // The duration is formatted with GetDurationString's default options, while the event
            // widget passes false.
            var duration = $" ({StringManager.GetDurationString(sleep.Duration())})";
            str.Spans.Add(SpanFactory.Secondary(duration, FontSizes.Hint));

            lbl.FormattedText = str;
        }
    }
}
