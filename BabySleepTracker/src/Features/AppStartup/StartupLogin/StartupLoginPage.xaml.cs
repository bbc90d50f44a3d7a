/*
 * Builds the login page from its XAML, then sets the btn element's margin from a value PageHelper
 * computes for this page.
 */
using BabySleepTracker.Infrastructure.Behaviors;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Features.AppStartup.StartupLogin
{
    public partial class StartupLoginPage : SleepTrackerPage
    {
        public StartupLoginPage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates btn from the XAML.
            this.btn.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
