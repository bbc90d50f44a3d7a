/*
 * Builds the sleep-planning page, adds a back button on iOS only, puts the ad banner into the root
 * grid and sets the save button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Sleeps.FutureSleepEditor
{
    public partial class FutureSleepEditorPage
    {
        public FutureSleepEditorPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // Row 2 is the root grid's third, auto-sized row, which the markup leaves empty for
            // the banner.
            LocateBanner(grdRoot, 2);

            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        public static string SleepToEditKey => "SleepToEditKey";
    }
}
