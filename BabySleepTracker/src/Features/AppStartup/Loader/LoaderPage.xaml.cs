/*
 * Loader page that builds its XAML layout, positions the version label with a shared helper
 * margin, and exposes two fixed string keys.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.AppStartup.Loader
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoaderPage : SleepTrackerPage
    {
        public LoaderPage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates lblVersion.
            lblVersion.Margin = PageHelper.GetBottomButtonMargin(this);
        }
        public static string FutureSleepFromWidgetKey => "FutureSleepFromWidgetKey";
        public static string SleepFromWidgetKey => "SleepFromWidgetKey";

    }
}
