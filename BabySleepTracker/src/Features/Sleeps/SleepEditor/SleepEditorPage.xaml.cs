/*
 * Edits a sleep entry on a page with a banner, adding a back button on iOS and a bottom margin on
 * the save button. While the page is visible, it listens for toolbar update messages and replaces
 * the toolbar with a single Remove item whose command is bound to the view model's
 * RemoveSleepCommand.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Models.Common.EventAggregator;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepEditor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepEditorPage : PageWithBanner
    {
        public static string SleepKey => "SleepKey";

        protected override void OnAppearing()
        {
            // The subscription lives only while the page is shown and is dropped in
            // OnDisappearing.
            EventAggregator.Subscribe<SleepEditorToolbarUpdateMessage>(this, OnUpdateToolbar);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            EventAggregator.Unsubscribe<SleepEditorToolbarUpdateMessage>(this);
            base.OnDisappearing();
        }

        public SleepEditorPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 2);

            btnSave.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        void OnUpdateToolbar(SleepEditorToolbarUpdateMessage message)
        {
            // Clearing first keeps repeated messages from stacking duplicate Remove items.
            ToolbarItems.Clear();

            var removeItem = new ToolbarItem
            {
                Text = BabySleepTracker.Resources.LocalizedResources.Remove_Verb
            };
            // The binding path resolves against the page's BindingContext, so the item gets a
            // command only when that context exposes RemoveSleepCommand.
            removeItem.SetBinding(MenuItem.CommandProperty, nameof(SleepEditorViewModel.RemoveSleepCommand));

            ToolbarItems.Add(removeItem);
        }        
    }
}
