/*
 * Shows the notes list and keeps its toolbar in step with the view model, showing a share item
 * only while the list has items. The toolbar is built once in the constructor and rebuilt on each
 * NotesListToolbarMessage received while the page is shown.
 */
using System.Linq;
using BabySleepTracker.Features.Notes.List.Models;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Notes.List
{
    public partial class NotesListPage : PageWithBanner
    {
        protected override void OnAppearing()
        {
            // Paired with the Unsubscribe in OnDisappearing, so the subscription lasts only while
            // the page is shown.
            EventAggregator.Subscribe<NotesListToolbarMessage>(this, UpdateToolbar);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            EventAggregator.Unsubscribe<NotesListToolbarMessage>(this);
            base.OnDisappearing();
        }

        public NotesListPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
            
            LocateBanner(grdRoot, 1);
            
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);            

            // Runs after InitializeComponent, so BindingContext must already be a
            // NotesListViewModel here, or the cast or vm.Items will throw.
            UpdateToolbar();
        }

        private void UpdateToolbar()
        {
            // Clearing first stops repeated calls from stacking duplicate share items.
            ToolbarItems.Clear();

            var vm = (NotesListViewModel) BindingContext;
            if (vm.Items.Any())
            {
                ToolbarItems.Add(new ToolbarItem()
                {
                    IconImageSource = ImageSource.FromFile("ic_share"),
                    Command = vm.GoToExportCommand
                });
            }
        }
    }
}
