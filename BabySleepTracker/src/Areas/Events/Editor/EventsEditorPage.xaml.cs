/*
 * Sets up the event editor page after its XAML loads: it adds a back button on iOS only, places
 * the banner in row 1 of the root grid, and sets the action button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Events.Editor
{
    public partial class EventsEditorPage : PageWithBanner
    {
        /// <summary>
        /// Each key's value is its own name, "DateKey" or "EventKey".
        /// </summary>
        public static string DateKey => nameof(DateKey);
        public static string EventKey => nameof(EventKey);

        public EventsEditorPage()
        {
            // Must run first, because grdRoot and btnAction only exist once the XAML has loaded.
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
