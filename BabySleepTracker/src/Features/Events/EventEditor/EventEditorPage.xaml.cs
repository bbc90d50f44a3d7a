/*
 * Sets up the event editor page: adds a back button only on iOS, places the banner, and sets the
 * action button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Events.EventEditor
{
    public partial class EventEditorPage : PageWithBanner
    {
        public EventEditorPage()
        {
            // Must run first, because grdRoot and btnAction come from the XAML it loads.
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            LocateBanner(grdRoot, 1);

            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        public static string EventKey => "EventKey";
    }
}
