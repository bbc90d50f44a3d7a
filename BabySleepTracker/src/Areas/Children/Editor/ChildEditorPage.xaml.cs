/*
 * Sets up the child editor page: adds a back button on iOS, places the banner in the root grid,
 * sets the save button's margin, and focuses the name entry whenever the page appears.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Children.Editor
{
    public partial class ChildEditorPage
    {

        protected override void OnAppearing()
        {
            txtName.Focus();
            base.OnAppearing();
        }

        public ChildEditorPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // Row 2 is the root grid's last Auto-height row, which the markup leaves empty.
            LocateBanner(grdRoot, 2);
            btnSave.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        public static string ChildForEditKey { get; } = "ChildForEditKey";
    }
}
