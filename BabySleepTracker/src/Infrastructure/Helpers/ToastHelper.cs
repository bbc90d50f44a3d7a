/*
 * Shows a short message in one of three styles: info, success or warning. The styles differ only
 * in the background and text colors taken from Colors. Each call builds a new ToastConfig and
 * passes it to the platform toast service from DependencyService.
 */
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class ToastHelper
    {
        public static void ShowInfo(string text)
        {
            var config = new ToastConfig
            {
                Text = text,
                BackgroundColor = Colors.GetToastInfoColor(),
                TextColor = Colors.GetToastInfoTextColor()
            };

            // The null-conditional call means nothing is shown, and no error is raised, when no
            // toast service is registered.
            DependencyService.Get<IToastService>()?.ShowToast(config);
        }

        public static void ShowSuccess(string text)
        {
            var config = new ToastConfig
            {
                Text = text,
                BackgroundColor = Colors.GetToastSuccessColor(),
                TextColor = Colors.GetToastSuccessTextColor()
            };

            DependencyService.Get<IToastService>()?.ShowToast(config);
        }

        public static void ShowWarning(string text)
        {
            var config = new ToastConfig
            {
                Text = text,
                BackgroundColor = Colors.GetToastWarningColor(),
                TextColor = Colors.GetToastWarningTextColor()
            };

            DependencyService.Get<IToastService>()?.ShowToast(config);
        }
    }
}
