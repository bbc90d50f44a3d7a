/*
 * Code-behind for the day's sleep list page, which builds the list in code after the XAML loads.
 * On iOS it uses a scroll view holding a bindable stack layout, and elsewhere a DXCollectionView;
 * both are bound to the view model's Items and use the same template selector. The list is
 * inserted as the first child of grdContent, so the empty-list widget declared in XAML draws on
 * top of it. The view model then receives the hidden time picker, the banner is placed, and the
 * toolbar is filled.
 */
using BabySleepTracker.Areas.Sleeps.SleepList.Infrastructure;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepListPage : PageWithBanner
    {
        public SleepListPage()
        {
            // This must run first, because it creates the view model in BindingContext and the
            // named elements grdContent, timePicker and grdRoot that the later lines use.
            InitializeComponent();

            Shell.SetTitleView(this, new ChildAvatarWidget());

            View sleepListView;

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

                BindableLayout.SetItemTemplateSelector(stackLayout, new SleepListTemplateSelector());
                stackLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(SleepListViewModel.Items)));
                scrollView.Content = stackLayout;
                sleepListView = scrollView;
            }
            else
            {
                var collectionView = new DXCollectionView
                {
                    ItemTemplate = new SleepListTemplateSelector()
                };

                collectionView.SetBinding(DXCollectionView.ItemsSourceProperty, new Binding(nameof(SleepListViewModel.Items)));
                sleepListView = collectionView;
            }

            grdContent.Children.Insert(0, sleepListView);

            var viewModel = (SleepListViewModel)BindingContext;

            viewModel.InitControl(timePicker);

            // Row 2 is the Auto-height third row of grdRoot, which the XAML leaves empty.
            LocateBanner(grdRoot, 2);

            SetToolbar();
        }

        private void SetToolbar()
        {
            // Each command is read once and assigned directly rather than bound, so a command
            // replaced later on the view model is not picked up.
            var viewModel = (SleepListViewModel)BindingContext;

            // The notes button is added only when WithNotes is set, so the toolbar has two or
            // three items, in the order they are added.
            if (AppFeatureHelper.WithNotes)
            {
                ToolbarItems.Add(new ToolbarItem()
                {
                    IconImageSource = Icons.NoteToolbarIcon,
                    Command = viewModel.GoToNotesCommand,
                });
            }

            ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = ImageSource.FromFile("ic_share"),
                Command = viewModel.GoToExcelReportCommand
            });

            ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = Icons.SettingsMenuIcon,
                Command = viewModel.GoToSleepListStatsSettingsCommand
            });
        }
    }
}
