/*
 * Loads the page's XAML, adds a back button only on iOS, then passes the grid to LocateBanner and
 * sets the action button's bottom margin.
 */
using System.ComponentModel;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Notifications.Editor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]	
	public partial class NotificationsEditorPage
	{	
		public NotificationsEditorPage()
		{
			// Must run first, because grd and btnAction come from the XAML and are null until it
			// runs.
			InitializeComponent();

            if (DeviceHelper.IsIos)
				this.CreateBackButton();
            
			LocateBanner(grd, 2);
			btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
		}
	}
}
