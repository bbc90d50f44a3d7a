/*
 * Gives bottom buttons a margin of 16 on top and 16 at the bottom, or 50 at the bottom on iOS
 * devices with a safe area when the page does not already use the safe area.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using TabbedPage = Xamarin.Forms.TabbedPage;
using Page = Xamarin.Forms.Page;
using Application = Xamarin.Forms.Application;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class PageHelper
    {
        public static Thickness GetBottomButtonMargin(this Page page)
        {
            var indent = 16;

            if (DeviceHelper.IsIos && DependencyService.Get<PlatformServices.IIosDependencyService>().IsDeviceWithSafeArea)
            {
                // With no page given, uses the current page of a Shell or TabbedPage main page,
                // and otherwise falls back to the main page itself.
                if (null == page)
                    page = Application.Current.MainPage is Shell ? ((Shell) Application.Current.MainPage).CurrentPage
                        : Application.Current.MainPage is TabbedPage ? ((TabbedPage)Application.Current.MainPage).CurrentPage
                        : page;

                page ??= Application.Current.MainPage;
                
                // Pages that already use the safe area get no extra space, and others get 34 more,
                // so 16 + 34 = 50.
                if (!page.On<iOS>().UsingSafeArea()) indent += 34;
            }

            return new Thickness(0, 16, 0, indent);
        }
    }
}
