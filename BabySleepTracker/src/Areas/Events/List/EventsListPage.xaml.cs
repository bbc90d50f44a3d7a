/*
 * Builds the events list page and binds its list to the view model's Items through one shared
 * template selector. On iOS the list is a zero-spacing StackLayout inside a ScrollView; elsewhere
 * it is a DXCollectionView. The constructor adds the list to the content grid, passes the time
 * picker to the view model, places the banner and adds toolbar buttons bound to view model
 * commands.
 */
using BabySleepTracker.Areas.Events.List.Infrastructure;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Pickers;
using BabySleepTracker.Infrastructure.Controls.Toolbars;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Events.List
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventsListPage : PageWithBanner
    {
        public EventsListPage()
        {
            // Creates grdContent, timePicker and grdRoot, which the later steps use, so this call
            // must come first.
            InitializeComponent();
            Shell.SetTitleView(this, new ChildAvatarWidget());

            var isIos = DeviceHelper.IsIos;
            // A bindable StackLayout creates one view per item and cannot scroll, so the iOS
            // branch wraps it in a ScrollView below.
            var list = isIos
                ? (View) new StackLayout
                {
                    Spacing = 0
                }
                .Invoke(layout => BindableLayout.SetItemTemplateSelector(layout, new EventListTemplateSelector()))
                .Bind(BindableLayout.ItemsSourceProperty, nameof(EventsListViewModel.Items))
                : new DXCollectionView
                {
                    ItemTemplate = new EventListTemplateSelector(),
                }
                .Bind(DXCollectionView.ItemsSourceProperty, nameof(EventsListViewModel.Items));

            if (isIos)
            {
                list = new ScrollView
                {
                    Orientation = ScrollOrientation.Vertical,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                    Content = list
                };
            }

            // Index 0 puts the list ahead of any children declared in the markup.
            grdContent.Children.Insert(0, list);

            ((EventsListViewModel) BindingContext).InitControl(timePicker);

            LocateBanner(grdRoot, 1);
            SetToolbar();
        }

        private void SetToolbar()
        {
            // The cast throws if the BindingContext is not an EventsListViewModel.
            var vm = (EventsListViewModel) BindingContext;
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = Icons.NoteToolbarIcon,
                Command = vm.GoToNotesCommand
            });
            // The share icon is loaded by file name from the platform resources.
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = ImageSource.FromFile("ic_share"),
                Command = vm.GoToExportCommand
            });
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = Icons.SettingsMenuIcon,
                Command = vm.GoToEventSettingsCommand
            });
        }
    }
}
