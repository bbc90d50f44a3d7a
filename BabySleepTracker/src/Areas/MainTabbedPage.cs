/*
 * Shows a child avatar widget in the title bar and sets bar, selected-tab and unselected-tab
 * colours for the light and dark app themes. On appearing it removes the child at index 1 when
 * events are off and an events list page is among the children; toolbar items are cleared on
 * appearing and on every tab switch.
 */
using BabySleepTracker.Areas.Events.List;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Areas
{
    public sealed class MainTabbedPage : CustomTabbedPage
    {
        public MainTabbedPage()
        {
            var widget = new ChildAvatarWidget();
            Shell.SetTitleView(this, widget);
            this.SetAppThemeColor(BarBackgroundColorProperty, Color.FromHex("#ffffff"), Color.FromHex("#221E3D"));
            this.SetAppThemeColor(SelectedTabColorProperty, Colors.PrimaryLight, Colors.AccentDark);
            this.SetAppThemeColor(UnselectedTabColorProperty, Color.FromHex("#959595"), Color.FromHex("#7D7E7D"));
        }

        /// <summary>
        /// Expects the sleep list at index 0; yields null if that child's binding context is
        /// another type.
        /// </summary>
        SleepListViewModel GetSleepListViewModel() => Children[0].BindingContext as SleepListViewModel;

        EventsListViewModel GetEventViewModel()
        {
            EventsListViewModel vm = null;
            // Index 1 is read only under both conditions; otherwise the result stays null.
            if (AppFeatureHelper.IsNotRuStore && EventSettings.ShowSleepEvents)
            {
                vm = Children[1].BindingContext as EventsListViewModel;
            }
            return vm;
        }

        protected override void OnAppearing()
        {
            var eventsPage = Children.OfType<EventsListPage>().Any();
            if (!AppFeatureHelper.WithEvents && eventsPage)
            {
                // Removes by position, so the events page must be the second child.
                Children.RemoveAt(1);
            }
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
