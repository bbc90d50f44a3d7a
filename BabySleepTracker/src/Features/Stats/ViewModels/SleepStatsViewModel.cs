/*
 * Tells the statistics page when to redraw its controls through NeedRefreshControlsEvent, which
 * child-selection messages, a timer-queue task, page appearance and the mode toggle all raise. The
 * mode command flips the shared bar/text preference, updates the icon and asks the page to rebuild
 * its toolbar. Message subscriptions made in the constructor are released in OnCleanup.
 */
using BabySleepTracker.Features.Stats.Infrastructure;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common.EventAggregator;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Stats.ViewModels
{
    public sealed class SleepStatsViewModel : ViewModelBase
    {
        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
                IsInitCompleted = true;

            // Raised on every appearance, so controls redraw with any changes made while the page
            // was away.
            NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty);

            return base.OnAppearingAsync(navParameters);
        }

        public override void OnCleanup()
        {
            EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
            EventAggregator.Unsubscribe<ChildSelectionFromListMessage>(this);

            base.OnCleanup();
        }

        public event EventHandler NeedRefreshControlsEvent;

        public SleepStatsViewModel()
        {
            EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, ForceRefresh);
            EventAggregator.Subscribe<ChildSelectionFromListMessage>(this, ForceRefresh);

            // The task holds this view model so each timer tick can call ForceRefresh.
            var timerTask = new ShortReviewTimerTask { ViewModel = this };
            App.TimerQueue.AddTask(timerTask);
        }

        public ICommand GoToNotesCommand => CommandHelper.Create(() => NavigateTo("NotesListPage"));

        public ICommand ChangeModeCommand => CommandHelper.Create(OnChangeMode);

        public ICommand GoToStatsSettingsCommand => CommandHelper.Create(() => NavigateTo("SettingsShortReviewPage"));

        private void OnChangeMode()
        {
            // Skips a toggle while one is already in progress, and blocks input during the switch.
            if (InputTransparent)
                return;

            InputTransparent = true;

            // Flipped first, because the icon, the toolbar message and the redraw all read the new
            // preference.
            ShortReviewPreferences.StatsList_BarMode = !ShortReviewPreferences.StatsList_BarMode;
            OnPropertyChanged(nameof(StatsModeIcon));
            EventAggregator.SendMessage(new SleepStatsToolbarUpdateMessage());
            NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty);

            InputTransparent = false;
        }

        public ImageSource StatsModeIcon => ShortReviewPreferences.StatsList_BarMode ? Icons.TextModeIcon : Icons.BarModeIcon;

        public override Thickness LeftRightPadding => DeviceHelper.IsPhone ? new Thickness(8, 0) : base.LeftRightPadding;

        public void ForceRefresh()
        {
            try
            {
                // Posted to the main thread so callers on any thread, such as the timer task, can
                // request a UI redraw; only scheduling errors are caught here, not failures inside
                // the handler.
                MainThread.BeginInvokeOnMainThread(
                    () =>
                    {
                        NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty);
                    });
            }
            catch (Exception exception)
            {
                LogService.Current.Error(exception);
            }
        }

        public DateTime LastDate { get; set; }
    }
}
