/*
 * Code-behind for a XAML page whose constructor builds the controls, then takes the button's
 * margin from a helper given this page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.AppStartup.StartupBilling
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartupBillingPage : SleepTrackerPage
    {
        public StartupBillingPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates btn from the compiled XAML; before
            // that call btn is still null.
            btn.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
