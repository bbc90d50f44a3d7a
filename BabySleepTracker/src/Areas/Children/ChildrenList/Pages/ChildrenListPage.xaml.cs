/*
 * Builds the children list page from its XAML layout, places a banner in the root grid, and sets
 * the action button's bottom margin.
 */
using BabySleepTracker.Areas.Children.List;
using BabySleepTracker.Infrastructure.Pages;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Children.ChildrenList.Pages
{
    public partial class ChildrenListPage : PageWithBanner
    {
        public ChildrenListPage()
        {
            // Must run first, because it creates grdRoot and btnAction, which the next lines use.
            InitializeComponent();
            LocateBanner(grdRoot, 1);
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
