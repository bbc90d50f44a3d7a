/*
 * Sets up the notifications editor page after its XAML loads, adding a back button only on iOS,
 * positioning the banner and spacing the action button.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Notifications.NotificationsEditor
{
    public partial class NotificationsEditorPage : PageWithBanner
    {
        public NotificationsEditorPage()
        {
            // Must run first, since grd and btnAction come from the XAML and are unset until it
            // runs.
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
            
            LocateBanner(grd, 2);

            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
