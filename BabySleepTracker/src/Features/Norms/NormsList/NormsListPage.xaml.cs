/*
 * Sets up the norms list page after its XAML loads: adds a back button on iOS only, places a
 * banner in the root grid, and sets the action button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;

using Xamarin.Forms;

using static BabySleepTracker.Infrastructure.Extensions.ContentPageExtensions;

namespace BabySleepTracker.Features.Norms.NormsList
{
    public partial class NormsListPage
    {
        public NormsListPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            // grdRoot and btnAction come from the XAML, so these calls must follow
            // InitializeComponent.
            LocateBanner(grdRoot, 1);
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
