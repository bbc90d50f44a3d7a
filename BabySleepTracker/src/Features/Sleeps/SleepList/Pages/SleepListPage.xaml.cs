/*
 * Builds the sleep list screen in code after the XAML loads. It picks a list view for the
 * platform, binds it to the view model's Items and places it in grdContent. It then hands
 * timePicker to the view model, places the banner and adds the toolbar buttons. On iOS the items
 * go in a StackLayout inside a ScrollView. On other platforms a DXCollectionView shows them. Both
 * use the same template selector.
 */
using BabySleepTracker.Features.Sleeps.SleepList.Infrastructure;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepList.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepListPage : PageWithBanner
    {
        public SleepListPage()
        {
            // This must run first, because grdContent, grdRoot and timePicker come from the XAML.
            InitializeComponent();

            Shell.SetTitleView(this, new ChildAvatarWidget());

            View collectionView;
            if (DeviceHelper.IsIos)
            {
                var grsItems = new StackLayout
                {
                    Spacing = 0
                };
                // A bindable layout creates a view for every item at once, with no virtualization.
                BindableLayout.SetItemTemplateSelector(grsItems, new SleepListTemplateSelector());
                grsItems.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SleepListViewModel.Items));

                collectionView = new ScrollView()
                {
                    Orientation = ScrollOrientation.Vertical,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                    Content = grsItems
                };
            }
            else
            {
                var items = new DXCollectionView
                {
                    ItemTemplate = new SleepListTemplateSelector()
                };
                items.SetBinding(DXCollectionView.ItemsSourceProperty, nameof(SleepListViewModel.Items));
                collectionView = items;
            }
            // Index 0 makes the list the first child of grdContent, so any sibling added later
            // draws above it.
            grdContent.Children.Insert(0, collectionView);

            ((SleepListViewModel)BindingContext).InitControl(timePicker);

            LocateBanner(grdRoot, 2);

            SetToolbar();
        }
        
        private void SetToolbar()
        {
            // The cast throws if BindingContext is not a SleepListViewModel.
            var viewModel = (SleepListViewModel)BindingContext;

            // The notes button is added only when WithNotes is set. The share and settings buttons
            // are always added, in this order.
            if (AppFeatures.WithNotes)
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    IconImageSource = Icons.NoteToolbarIcon,
                    Command = viewModel.GoToNotesCommand
                });
            }

            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = ImageSource.FromFile("ic_share"),
                Command = viewModel.GoToExcelReportCommand,
            });

            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = Icons.SettingsMenuIcon,
                Command = viewModel.GoToSleepListStatsSettingsCommand
            });
        }
    }
}
