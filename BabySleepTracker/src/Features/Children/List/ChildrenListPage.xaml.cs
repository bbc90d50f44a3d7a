/*
 * Builds the page layout, adds a back button only on iOS, places the banner and sets the action
 * button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Features.Children.List {
    public partial class ChildrenListPage : PageWithBanner {

        public ChildrenListPage() {
            // Must run first, since it creates grdRoot and btnAction, which are used below.
            InitializeComponent();
            if (DeviceHelper.IsIos)
                this.CreateBackButton();
            base.LocateBanner(this.grdRoot, 1);
            this.btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
