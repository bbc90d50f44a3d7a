/*
 * Constructs the page, records it as the shared current instance, adds a back button only on iOS,
 * then places a banner in the root grid.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.TimeCalc.Pages
{
    public partial class TimeCalcPage
    {
        /// <summary>
        /// Each new page overwrites this, so it refers to the most recently constructed one.
        /// </summary>
        public static TimeCalcPage Current { get; set; }

        public TimeCalcPage()
        {
            Current = this;

            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
            
            // Must follow InitializeComponent, which creates the XAML-named grdRoot.
            LocateBanner(grdRoot,3);
        }
    }
}
