/*
 * Shows the duration of one event gap as a small right-aligned label whose secondary text color
 * follows the app's light or dark theme.
 */
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Common
{
    public sealed class SimpleGapWidget : Label
    {
        public SimpleGapWidget(IEventGap gap)
        {
            FontSize = FontSizes.Hint;

            this.SetAppThemeColor(TextColorProperty,
                Colors.SecondaryTextLight,
                Colors.SecondaryTextDark);

            HorizontalTextAlignment = TextAlignment.End;

            // Only the duration is shown, not the gap's start or end times.
            Text = StringManager.GetDurationString(gap.Duration());
        }
    }
}
