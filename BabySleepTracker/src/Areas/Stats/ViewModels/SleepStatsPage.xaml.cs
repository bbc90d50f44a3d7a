/*
 * Holds the sleep stats page view model and the item types its list shows. The view model flips
 * the shared text/bar preference and raises NeedRefreshControlsEvent whenever the list should be
 * rebuilt: on a mode change, on each appearance, and on child selection messages, which are passed
 * to the main thread. The item classes carry what ShortReviewTextTemplateSelector reads: day
 * counts from Data or Dates, the current bar mode, and IsAllowedForUser, which combines the
 * full-version flag with FreeStatsHelper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Stats.Infrastructure;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Models.Messages.Children;
using BabySleepTracker.Models.Stats.StatsValues;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.ViewModels
{
    public sealed class SleepStatsViewModel : ViewModelBase, ITimerUpdatable
    {
        private readonly INoteRepository _noteRepository;
        
        public event EventHandler NeedRefreshControlsEvent;
        
        public SleepStatsViewModel()
        {
            _noteRepository = DependencyContainer.Current.Resolve<INoteRepository>();
            
            // Subscribe to child selection messages
            EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, ForceRefresh);
            // Both child selection messages go to ForceRefresh; OnCleanup removes the same two
            // subscriptions, so the two lists must be kept in step.
            EventAggregator.Subscribe<ChildSelectionFromListMessage>(this, ForceRefresh);
            
            var app = Application.Current as App;
            // When Application.Current is not App, the null-conditional gives null, which does not
            // equal false, so nothing is added; the Contains check keeps the instance from being
            // listed twice.
            if (app?.ViewModels.Contains(this) == false)
            {
                app?.ViewModels.Add(this);
            }
        }
        
        public ICommand GoToNotesCommand => CommandHelper.Create(() => NavigateTo("NotesListPage"));
        public ICommand ChangeModeCommand => CommandHelper.Create(OnChangeMode);
        public ICommand GoToStatsSettingsCommand => CommandHelper.Create(() => NavigateTo("StatsSettingsPage"));

        private void OnChangeMode()
        {
            // InputTransparent serves as a busy flag, so a call made while toggling returns at
            // once; the flag is cleared at the end.
            if (InputTransparent) return;
            InputTransparent = true;
            
            // Change stats mode
            StatsListPreferences.StatsList_BarMode = !StatsListPreferences.StatsList_BarMode;
            
            // Notify UI
            OnPropertyChanged(nameof(StatsModeIcon));
            // After the flip, the toolbar message and NeedRefreshControlsEvent make listeners
            // rebuild their cells, whose IsBarMode now reads the new value.
            EventAggregator.SendMessage(new SleepStatsToolbarUpdateMessage());
            NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty);
            
            InputTransparent = false;
        }
        
        public ImageSource StatsModeIcon 
        {
            get 
            {
                // The icon shows the mode a tap switches to: the bar icon in text mode and the
                // text icon in bar mode.
                return !StatsListPreferences.StatsList_BarMode
                    ? Resources.Icons.BarModeIcon
                    : Resources.Icons.TextModeIcon;
            }
        }

        public DateTime LastDate { get; set; }

        public override Thickness LeftRightPadding 
        { 
            get 
            {
                if (DeviceHelper.IsPhone)
                {
                    return new Thickness(8,0);
                }
            
                return base.LeftRightPadding;
            }
        }

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // IsInitCompleted is true after this check in every case, and the refresh below fires
            // on every appearance, not only on first load or when NeedRefreshDataKey is passed.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                IsInitCompleted = true;
            }
            
            NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty);
            
            return base.OnAppearingAsync(navParameters);
        }
        
        public override void OnCleanup()
        {
            // Unsubscribe
            EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
            EventAggregator.Unsubscribe<ChildSelectionFromListMessage>(this);
            
            base.OnCleanup();
        }

        public void ForceRefresh()
        {
            try
            {
                // Messages may arrive off the UI thread, so the event is raised through the
                // main-thread dispatcher; only failures while queuing are caught and logged, not
                // errors thrown later by handlers.
                MainThread.BeginInvokeOnMainThread(() => NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty));
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);
            }
        }
    }
}

namespace BabySleepTracker.Areas.Stats.ViewModels.Items
{
    #region Report cell items
    
        /// <summary>
        /// Common base for stats list cells: a title fixed at construction, the stat identity used
        /// for the free-version check, and spacing that differs by device idiom.
        /// </summary>
        public abstract class ShortReviewCellItemBase : CellItemBase
        {
            private bool _isInFavorites;
            
            public string Title { get; }

            protected ShortReviewCellItemBase(string title)
            {
                Title = title;
            }
            
            public int StatType { get; set; }
            public int EventCategory { get; set; }
            /// <summary>
            /// Computed from the shared preference on each read, not stored, so every item follows
            /// the current mode.
            /// </summary>
            public bool IsBarMode => StatsListPreferences.StatsList_BarMode;
            
            public bool IsInFavorites
            {
                get => _isInFavorites;
                set => SetProperty(ref _isInFavorites, value);
            }
            
            public bool IsEvents { get; set; }
            /// <summary>
            /// True in the full version; otherwise FreeStatsHelper decides from StatType and
            /// IsEvents, so both should be set before templates are selected.
            /// </summary>
            public bool IsAllowedForUser => AppFeatureHelper.IsFullVersion || FreeStatsHelper.IsStatsAllowed(StatType, IsEvents);
            
            protected override int Top => DeviceHelper.OnIdiom(8, 12);
            protected override int LeftRight => DeviceHelper.OnIdiom(8, 12);
            protected override int Bottom => 0;
        }
    
    #endregion Report cell items
    
    #region Dates items
    
        public sealed class StatsDatesCellItem : ShortReviewCellItemBase
        {
            public StatsDatesCellItem(DateTime start, DateTime end) : base(string.Empty)
            {
                Dates = new System.Collections.ObjectModel.ObservableCollection<DateTime>();
                
                // Adds each day from start to end inclusive, stepping one day at a time: start on
                // day 1 and end on day 7 give 7 entries, and an end before start gives none.
                // Because whole DateTime values are compared, a start time later in the day than
                // end's time drops the last day.
                for (var current = start; current <= end; current = current.AddDays(1))
                {
                    Dates.Add(current);
                }
            }
            
            public System.Collections.ObjectModel.ObservableCollection<DateTime> Dates { get; }
            
            protected override int Top => DeviceHelper.OnIdiom(4, 6);
            protected override int LeftRight => DeviceHelper.OnIdiom(8, 12);
            protected override int Bottom => 0;
        }
    
    #endregion Dates items
    
    #region Empty items
    
        public sealed class StatsEmptyCellItem : ShortReviewCellItemBase
        {
            public StatsEmptyCellItem(string title) : base(title)
            {
            }
        }
    
    #endregion Empty items
    
    #region Forbidden items
    
        public sealed class StatsForbiddenCellItemBase : ShortReviewCellItemBase
        {
            public StatsForbiddenCellItemBase(string title) : base(title)
            {
            }
        }
    
    #endregion Forbidden items
    
    #region Text items
    
        /// <summary>
        /// Holds the main, compare and median series; the template selector uses only the count of
        /// Data to pick the cell width.
        /// </summary>
        public sealed class StatsTextCellItem : ShortReviewCellItemBase
        {
            public StatsTextCellItem(
                string title,
                IReadOnlyList<IStatsValueBase> data,
                IReadOnlyList<IStatsValueBase> compareData,
                IReadOnlyList<IStatsValueBase> medianData) : base(title)
            {
                Data = data;
                CompareData = compareData;
                MedianData = medianData;
            }
            
            public IReadOnlyList<IStatsValueBase> Data { get; }
            public IReadOnlyList<IStatsValueBase> CompareData { get; }
            
            public IReadOnlyList<IStatsValueBase> MedianData { get; }
        }
    
    #endregion Text items
}
