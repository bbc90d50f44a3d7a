/*
 * Runs a tappable layout's command after a short press-colour animation, using the layout's IsBusy
 * flag as a lock so that taps arriving while one is in progress are dropped.
 */
using System;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Layouts.Helpers;

public static class TouchableLayoutHelper
{
    public static async void ProcessTapAsync(ITouchableLayout layout)
    {
        if (layout is null)
        {
            return;
        }

        if (layout.IsBusy)
        {
            return;
        }

        if (layout.Command is null)
        {
            return;
        }

        layout.IsBusy = true;

        try
        {
            if (layout.Command.CanExecute(layout.CommandParameter))
            {
                var view = (View) layout;
                // A transparent layout has no colour of its own to animate, so the nearest
                // parent's real colour is used instead.
                var startColor = ColorHelper.IsTransparent(layout.NormalColor) ? ColorHelper.FindParentRealColor(view) : layout.NormalColor;
                var endColor = ColorHelper.CalculatePressedColor(startColor, 15);

                await view.ColorTo(endColor, 150);
                await Task.Delay(25);
                await view.ColorTo(startColor, 50);

                if (ColorHelper.IsTransparent(layout.NormalColor))
                {
                    layout.BackgroundColor = Color.Transparent;
                }

                layout.Command.Execute(layout.CommandParameter);
            }

            // This runs even when CanExecute is false, keeping IsBusy set for another 100 ms to
            // absorb quick repeat taps.
            await Task.Delay(100);
        }
        catch (Exception ex)
        {
            LogService.Current.Error(ex);
        }

        // Any exception is logged above, so this line is always reached and the layout never
        // stays busy.
        layout.IsBusy = false;
    }
}
