/*
 * Gives a Shell page a back button that shows the previous-day icon and runs a command bound one
 * time from CloseCommand, so replacing that command later is not picked up.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class ContentPageExtensions
    {
        public static void CreateBackButton(this ContentPage contentPage)
        {
            var appBack = new BackButtonBehavior();
            appBack.SetBinding(BackButtonBehavior.CommandProperty, new Binding("CloseCommand", mode: BindingMode.OneTime));
            appBack.IconOverride = Icons.PrevDayIcon;

            Shell.SetBackButtonBehavior(contentPage, appBack);
        }
    }
}
