/*
 * Builds the adviser page from its compiled XAML, adds a back button only on iOS, then gives the
 * root grid to the base page so the banner goes in its lower row.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Advisers.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdviserDetailsPage : PageWithBanner
    {
        public AdviserDetailsPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            // Row 1 is the XAML's Auto-height row; row 0 holds the scroll view and loading
            // overlay.
            LocateBanner(grdRoot, 1);
        }

        /// <summary>
        /// Evaluates to the string "AdviserKey".
        /// </summary>
        public static string AdviserKey => nameof(AdviserKey);
    }
}
