/*
 * Shows how long one wake period lasted as a small right-aligned label, styled like the gap label,
 * with a secondary text color that follows the app theme.
 */
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Common
{
    public sealed class SimpleWakeWidget : Label
    {
        public SimpleWakeWidget(IWake wake)
        {
            FontSize = FontSizes.Hint;

            this.SetAppThemeColor(TextColorProperty,
                Colors.SecondaryTextLight,
                Colors.SecondaryTextDark);

            HorizontalTextAlignment = TextAlignment.End;

            Text = StringManager.GetDurationString(wake.Duration());
        }
    }
}
