/*
 * Label whose text color follows the app theme, using the primary light and dark colors.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Labels
{
    public class PrimaryLabel : Label
    {
        public PrimaryLabel()
        {
            this.SetAppThemeColor(TextColorProperty, BabySleepTracker.Resources.Colors.PrimaryTextLight, BabySleepTracker.Resources.Colors.PrimaryTextDark);
        }
    }
}
