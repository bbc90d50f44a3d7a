/*
 * Builds the notifications page, adding a back button on iOS and placing the banner in the root
 * grid, and records itself in the static Current. While the page is on screen it listens for
 * toolbar-update messages and rebuilds the toolbar from each one. Subscribing on appearing and
 * unsubscribing on disappearing means updates arrive only while the page is visible.
 */
using BabySleepTracker.Areas.Notifications.List.Controls;
using BabySleepTracker.Areas.Notifications.List.ViewModels;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Dgb = BabySleepTracker.Infrastructure.Controls.Layouts;
using Perm = BabySleepTracker.Infrastructure.Controls.Permissions;

namespace BabySleepTracker.Areas.Notifications.List.Pages
{
    public partial class NotificationsListPage : PageWithBanner
    {
        public static Page Current { get; private set; }

        public NotificationsListPage()
        {
            this.InitializeComponent();
            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
            // Holds the most recently constructed instance; nothing here clears it.
            Current = this;
            // Row 3 is the last auto-height row of grdRoot.
            this.LocateBanner(grdRoot, 3);
        }

        protected override void OnAppearing()
        {
            EventAggregator.Subscribe<NotificationListToolbarUpdateMessage>(this, OnUpdateToolbar);

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            EventAggregator.Unsubscribe<NotificationListToolbarUpdateMessage>(this);

            base.OnDisappearing();
        }

        private void OnUpdateToolbar(NotificationListToolbarUpdateMessage message)
        {
            // Clearing first keeps repeated messages from stacking duplicate items; a false value
            // leaves the toolbar empty.
            ToolbarItems.Clear();

            if (message.Value)
            {
                ToolbarItem item;
                ToolbarItems.Add(item = new ToolbarItem()
                {
                    Text = LocalizedResources.Cancel_All_Verb,
                });
                // OneTime reads the command once, when the binding is applied.
                item.SetBinding(MenuItem.CommandProperty, nameof(NotificationListViewModel.CancelAllNotificationsCommand), BindingMode.OneTime);
            }
        }
    }
}
