/*
 * Code-behind for the sleep statistics page. It puts a child avatar in the shell title, places the
 * banner in the root grid, and builds the toolbar from view model commands. While visible, it
 * listens for toolbar-update messages that rebuild the toolbar and for the view model's refresh
 * event that resets the stats control. Both handlers are detached on disappearing, so neither runs
 * while the page is hidden.
 */
using System;
using BabySleepTracker.Areas.Stats.ViewModels;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.Views
{
    public partial class SleepStatsPage : PageWithBanner
    {
        public SleepStatsPage()
        {
            InitializeComponent();

            Shell.SetTitleView(this, new ChildAvatarWidget());

            // Row 1 is the Auto-height row under the stats control in the XAML grid.
            LocateBanner(grdRoot, 1);

            // This call comes after InitializeComponent, which creates the SleepStatsViewModel
            // binding context that SetToolbar casts.
            SetToolbar();
        }

        protected override void OnAppearing()
        {
            EventAggregator.Subscribe<SleepStatsToolbarUpdateMessage>(this, SetToolbar);

            ((SleepStatsViewModel)BindingContext).NeedRefreshControlsEvent += OnNeedRefreshControls;

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            EventAggregator.Unsubscribe<SleepStatsToolbarUpdateMessage>(this);

            ((SleepStatsViewModel)BindingContext).NeedRefreshControlsEvent -= OnNeedRefreshControls;

            base.OnDisappearing();
        }

        void OnNeedRefreshControls(object sender, EventArgs e)
        {
            ctrlStats?.ResetLastUpdate();
        }

        public void SetToolbar()
        {
            // Clearing first stops repeated rebuilds from stacking duplicate items.
            ToolbarItems.Clear();

            var vm = (SleepStatsViewModel)BindingContext;

            if (AppFeatureHelper.WithNotes)
                ToolbarItems.Add(new ToolbarItem { IconImageSource = Icons.NoteToolbarIcon, Command = vm.GoToNotesCommand });

            // The mode icon is read only when the toolbar is built, so a mode change shows a new
            // icon only after a rebuild.
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = vm.StatsModeIcon,
                Command = vm.ChangeModeCommand
            });

            if (AppFeatureHelper.IsNotRuStore)
                ToolbarItems.Add(new ToolbarItem { IconImageSource = Icons.SettingsMenuIcon, Command = vm.GoToStatsSettingsCommand });
        }
    }
}
