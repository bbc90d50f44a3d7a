/*
 * Sets up the children list page: it loads its XAML, adds a back button only on iOS, places the
 * banner in the root grid and sets the action button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Children.List
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChildrenListPage : PageWithBanner
    {
        public ChildrenListPage()
        {
            // This must run first, because it creates grdRoot and btnAction, which the steps below
            // use.
            InitializeComponent();
            
            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            LocateBanner(grdRoot, 1);
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
