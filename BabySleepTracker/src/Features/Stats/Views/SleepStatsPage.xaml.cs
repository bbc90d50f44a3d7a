/*
 * Code-behind for the statistics page. It listens to the view model's redraw event and the
 * toolbar-update message only while visible, and a redraw resets the stats control's last-update
 * marker. The toolbar is built at construction and rebuilt whenever the mode toggle sends its
 * message.
 */
using BabySleepTracker.Features.Stats.ViewModels;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Models.Common.EventAggregator;
using BabySleepTracker.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepStatsPage : PageWithBanner
    {
        protected override void OnAppearing()
        {
            // Handlers added here are removed in OnDisappearing, so a hidden page ignores redraws
            // and toolbar updates.
            EventAggregator.Subscribe<SleepStatsToolbarUpdateMessage>(this, SetToolbar);
            ((SleepStatsViewModel) BindingContext).NeedRefreshControlsEvent += OnNeedRefreshControls;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            EventAggregator.Unsubscribe<SleepStatsToolbarUpdateMessage>(this);
            ((SleepStatsViewModel) BindingContext).NeedRefreshControlsEvent -= OnNeedRefreshControls;
            base.OnDisappearing();
        }

        public SleepStatsPage()
        {
            InitializeComponent();

            Shell.SetTitleView(this, new ChildAvatarWidget());

            LocateBanner(grdRoot, 1);
            // Needs BindingContext already set to a SleepStatsViewModel, since SetToolbar casts
            // it.
            SetToolbar();
        }

        private void OnNeedRefreshControls(object sender, EventArgs e)
        {
            ctrlStats?.ResetLastUpdate();
        }

        public void SetToolbar()
        {
            // Clearing first makes repeated calls replace the items instead of appending; the
            // order is notes, mode, settings, and only the mode item is always present.
            ToolbarItems.Clear();
            var vm = (SleepStatsViewModel) BindingContext;

            if (AppFeatures.WithNotes)
                ToolbarItems.Add(new ToolbarItem {IconImageSource = Icons.NoteToolbarIcon, Command = vm.GoToNotesCommand});

            ToolbarItems.Add(new ToolbarItem {IconImageSource = vm.StatsModeIcon, Command = vm.ChangeModeCommand});

            if (AppFeatures.IsNotRuStore)
                ToolbarItems.Add(new ToolbarItem {IconImageSource = Icons.SettingsMenuIcon, Command = vm.GoToStatsSettingsCommand});
        }
    }
}
