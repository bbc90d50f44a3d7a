/*
 * Code-behind for a Xamarin.Forms page that stores its newest instance statically, loads its XAML,
 * adds a back button on iOS and positions the banner.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Areas.TimeCalc.ViewModels;
using BabySleepTracker.Areas.TimeCalc.Controls;
using BabySleepTracker.Infrastructure.Controls.EventArguments;

namespace BabySleepTracker.Areas.TimeCalc.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeCalcPage : PageWithBanner
    {
        public static TimeCalcPage Current { get; set; }

        public TimeCalcPage()
        {
            // Assigned before InitializeComponent, so code run during XAML loading already sees
            // this instance.
            Current = this;
            InitializeComponent();

            if (Infrastructure.Helpers.DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            // Must follow InitializeComponent, which creates grdRoot.
            LocateBanner(grdRoot, 3);
        }
    }
}
