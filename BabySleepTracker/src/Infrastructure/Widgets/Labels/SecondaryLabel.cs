/*
 * Label whose text color tracks the app's light or dark theme, using each theme's secondary text
 * color.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Labels
{
    public class SecondaryLabel : Label
    {
        #region Constructors

        public SecondaryLabel()
        {
			this.SetAppThemeColor(TextColorProperty, BabySleepTracker.Resources.Colors.SecondaryTextLight, BabySleepTracker.Resources.Colors.SecondaryTextDark);
        }

        #endregion
    }
}
