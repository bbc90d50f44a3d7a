/*
 * Xamarin.Forms page that loads its compiled XAML layout, then sets the bottom button's margin
 * from a value computed for this page.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.AppStartup.StartupDayCalculation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartupDayCalculationPage : SleepTrackerPage
    {
        public StartupDayCalculationPage()
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates the named btnBottom element.
            btnBottom.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
