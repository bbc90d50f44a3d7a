/*
 * Builds the event list page by choosing a platform-specific list, binding it to the view model's
 * "Items" through EventListTemplateSelector, and inserting it into the content grid. The
 * constructor then passes the time picker to the view model, places the banner and adds three
 * toolbar items. The toolbar commands come from the same EventListViewModel.
 */
using BabySleepTracker.Features.Events.EventList.Infrastructure;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Pickers;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Events.EventList
{
    public partial class EventListPage : PageWithBanner
    {
        public EventListPage()
        {
            // Must run first, because grdContent, grdRoot and timePicker used below are set up by
            // this call.
            InitializeComponent();

            Shell.SetTitleView(this, new ChildAvatarWidget());

            // Platform-specific list: iOS uses a scrollable stack layout, other platforms use DevExpress CollectionView
            View listView;
            if (DeviceHelper.IsIos)
            {
                var scrollView = new ScrollView
                {
                    Orientation = ScrollOrientation.Vertical,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Never
                };
                var stackLayout = new StackLayout
                {
                    Spacing = 0
                };
                // Both branches share one template selector and the "Items" path, resolved against
                // the page's inherited BindingContext, so items render with the same templates on
                // either platform.
                BindableLayout.SetItemTemplateSelector(stackLayout, new EventListTemplateSelector());
                stackLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Items"));
                scrollView.Content = stackLayout;
                listView = scrollView;
            }
            else
            {
                var collectionView = new DevExpress.XamarinForms.CollectionView.DXCollectionView
                {
                    ItemTemplate = new EventListTemplateSelector()
                };
                collectionView.SetBinding(DevExpress.XamarinForms.CollectionView.DXCollectionView.ItemsSourceProperty, new Binding("Items"));
                listView = collectionView;
            }
            // Index 0 puts the list ahead of the grid's existing children, so those children draw
            // on top of it.
            grdContent.Children.Insert(0, listView);

            ((EventListViewModel)BindingContext).InitControl(timePicker);
            LocateBanner(grdRoot, 1);
            SetToolbar();
        }

        private void SetToolbar()
        {
            // The cast throws if BindingContext is not an EventListViewModel.
            EventListViewModel vm = (EventListViewModel)BindingContext;
            // The icons appear in the order they are added: notes, share, then settings.
            ToolbarItems.Add(new ToolbarItem { IconImageSource = Icons.NoteToolbarIcon, Command = vm.GoToNotesCommand });
            ToolbarItems.Add(new ToolbarItem { IconImageSource = ImageSource.FromFile("ic_share"), Command = vm.GoToExportCommand });
            ToolbarItems.Add(new ToolbarItem { IconImageSource = Icons.SettingsMenuIcon, Command = vm.GoToEventSettingsCommand });
        }
    }
}
