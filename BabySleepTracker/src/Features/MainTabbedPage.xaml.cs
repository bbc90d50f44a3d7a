/*
 * Tabbed page with a child-avatar title view and theme-dependent bar colors. It drops its events
 * page when the events feature is off and clears toolbar items whenever it appears or switches
 * tab.
 */
using System.Linq;
using BabySleepTracker.Features.Events.EventList;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features
{
	public sealed class MainTabbedPage : CustomTabbedPage
	{
        public MainTabbedPage()
        {
            var avatar = new ChildAvatarWidget();
            Shell.SetTitleView(this, avatar);
            // Each call takes a light and a dark color, so the bar follows the current app theme.
            this.SetAppThemeColor(BarBackgroundColorProperty, Color.FromHex("#ffffff"), Color.FromHex("#221E3D"));
            this.SetAppThemeColor(SelectedTabColorProperty, Colors.PrimaryLight, Colors.AccentDark);
            this.SetAppThemeColor(UnselectedTabColorProperty, Color.FromHex("#959595"), Color.FromHex("#7D7E7D"));
        }

        protected override void OnAppearing()
        {
            var eventPageInCollection = Children.OfType<EventListPage>().Any();
            if (!AppFeatures.WithEvents)
            {
                // RemoveAt(1) expects the events page to be the second child. Only removal happens
                // here, so turning the feature back on does not restore the page.
                if (eventPageInCollection)
                    Children.RemoveAt(1);
            }

            // Items are cleared before the base call, both here and on every tab change, so items
            // from an earlier page are not kept.
            ToolbarItems.Clear();
            base.OnAppearing();
        }

        protected override void OnCurrentPageChanged()
        {
            ToolbarItems.Clear();
            base.OnCurrentPageChanged();
        }
    }
}
