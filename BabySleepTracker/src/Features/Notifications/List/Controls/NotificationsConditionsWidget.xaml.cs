/*
 * Builds the reminders panel from its markup, then sets the margin of the corner add button from
 * the current list page, so the button sits clear of the bottom edge.
 */
using System.Collections.Generic;
using BabySleepTracker.Features.Notifications.List.Pages;
using BabySleepTracker.Features.Notifications.List.ViewModels;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Resources;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Features.Notifications.List.ViewModels.Items;

namespace BabySleepTracker.Features.Notifications.List.Controls
{
	public partial class NotificationsConditionsWidget : Grid
	{
		public NotificationsConditionsWidget()
		{
			// Must run before the margin line, because it creates btnAction from the markup.
			InitializeComponent();

			// Reads NotificationsListPage.Current once, at construction, so later changes to that
			// page are not applied to the margin.
			btnAction.Margin = PageHelper.GetBottomButtonMargin(NotificationsListPage.Current);
		}
	}
}
