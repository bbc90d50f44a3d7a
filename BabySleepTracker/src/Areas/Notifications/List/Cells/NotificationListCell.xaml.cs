/*
 * Backs the reminder row view: its constructor only loads the XAML layout, whose bindings supply
 * all text, theming and tap handling.
 */
using BabySleepTracker.Areas.Notifications.List.ViewModels.Items;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Notifications.List.Cells
{
    [XamlFilePath("Areas/Notifications/List/Cells/NotificationListCell.xaml")]
	public partial class NotificationListCell : ContentView
	{
		public NotificationListCell ()
		{
			// Builds the labels and tap border declared in the XAML.
			InitializeComponent ();
		}
	}
}
