/*
 * Tints the border of a planned-sleep row for night or day each time a new item is bound, giving
 * light and dark themes separate colors.
 */
using BabySleepTracker.Resources;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using BabySleepTracker.Infrastructure.Controls.Layouts;

namespace BabySleepTracker.Features.Sleeps.SleepList.Cells
{
    public partial class FutureSleepCell : Grid
    {
        public FutureSleepCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // IsNight is compared with true, so both false and null take the day colors; the
            // dark-theme color gets alpha 48 and the light one 24.
            if (BindingContext is FutureSleepCellItem item)
            {
                (Color light, Color dark) = item.IsNight == true
                    ? (Colors.NightLight.WithAlpha(24), Colors.NightDark.WithAlpha(48))
                    : (Colors.DayLight.WithAlpha(24), Colors.DayDark.WithAlpha(48));

                brd.SetAppThemeColor(BorderWithTap.NormalColorProperty, light, dark);
            }

            // The base call runs after the border color is set.
            base.OnBindingContextChanged();
        }
    }
}
