/*
 * Plays a short press animation on a tappable layout and then runs its command, using the layout's
 * IsBusy flag to drop taps that arrive before the previous one has finished. The flag is set
 * before the first await and cleared at the end, after a final 100 ms pause, whether the command
 * ran or not.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Layouts.Helpers
{
    public static class TouchableLayoutHelper
    {
        #region Methods

        public static async void ProcessTapAsync(ITouchableLayout layout)
        {
            if (layout == null)
            {
                return;
            }

            if (layout.IsBusy)
            {
                return; //Do nothing
            }

            if (layout.Command == null)
            {
                return; //No need to animate if there is not action
            }

            layout.IsBusy = true;

            try
            {
                //Animate the pressed.
                if (layout.Command.CanExecute(layout.CommandParameter))
                {
                    var view = (View)layout;
                    // A transparent layout has nothing visible to darken, so the color taken from
                    // its parent view is used as the base.
                    var startColor = 
                        ColorHelper.IsTransparent(layout.NormalColor)
                        ? ColorHelper.FindParentRealColor(view)
                        : layout.NormalColor;
                    var endColor = ColorHelper.CalculatePressedColor(startColor, 15);
                    await view.ColorTo(endColor, 150);
                    await Task.Delay(25);
                    await view.ColorTo(startColor, 50);
                    //Restore the backgroundColor
                    if (ColorHelper.IsTransparent(layout.NormalColor))
                    {
                        // The fade back ends on the borrowed parent color, so transparency is put
                        // back before the command runs.
                        layout.BackgroundColor = Color.Transparent;
                    }
                    //Call the command
                    layout.Command.Execute(layout.CommandParameter);
                }

                // We need to give time for the background color to be restored
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                LogService.Current.Error(ex);
            }

            // Exceptions are logged above, so this line still runs and the layout does not stay
            // busy.
            layout.IsBusy = false;
        }
        #endregion
    }
}
