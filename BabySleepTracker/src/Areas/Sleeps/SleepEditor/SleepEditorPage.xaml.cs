using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepEditor
{
    using System.CodeDom.Compiler;
    using BabySleepTracker.Infrastructure.Controls;
    using BabySleepTracker.Infrastructure.Extensions;
    using BabySleepTracker.Infrastructure.Helpers;
    using BabySleepTracker.Infrastructure.Pages;
    using BabySleepTracker.Models.Messages;
    using BabySleepTracker.Resources;

    [XamlFilePath("Areas/Sleeps/SleepEditor/SleepEditorPage.xaml")]
    public partial class SleepEditorPage : PageWithBanner
    {
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")] private Grid grdRoot;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")] private BottomButtonControl btnSave;

        protected override void OnAppearing()
        {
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

        private void OnUpdateToolbar(SleepEditorToolbarUpdateMessage message)
        {
            ToolbarItems.Clear();

            var removeSleepToolbarItem = new ToolbarItem
            {
                Text = LocalizedResources.Common_Remove
            };
            removeSleepToolbarItem.SetBinding(MenuItem.CommandProperty, "RemoveSleepCommand");

            ToolbarItems.Add(removeSleepToolbarItem);
        }

        public static string SleepKey => nameof(SleepKey);
        public static string SelectedDateKey => nameof(SelectedDateKey);
    }
}
