/*
 * Drives the reports screen. It builds the strip of report-type filters and keeps the chosen
 * report in preferences. It tells the view when to rebuild its controls or toolbar. Picking a
 * filter writes SelectedReport, then raises NeedRefreshControlsEvent. While the page is shown,
 * child selection messages raise the same event. InputTransparent acts as a busy flag, so taps
 * during a selection or navigation are dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.ViewModels
{
    public sealed class ReportsRootViewModel : ViewModelBase
    {
        /// <summary>
        /// Both message types lead to the same refresh. They are removed in OnDisappearing, so no
        /// refresh is raised while the page is hidden.
        /// </summary>
        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
            EventAggregator.Subscribe<ChildSelectionFromListMessage>(this, OnChildChanged);

            return base.OnAppearingAsync(navParameters);
        }

        public override void OnDisappearing()
        {
            EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
            EventAggregator.Unsubscribe<ChildSelectionFromListMessage>(this);

            base.OnDisappearing();
        }

        #region Events

        public event EventHandler NeedRefreshControlsEvent;
        public event EventHandler UpdateToolbarEvent;

        #endregion

        #region Поля данных

        /// <summary>
        /// Report ids are what gets stored in preferences and compared by the flags below.
        /// </summary>
        private readonly IDictionary<int, string> _statControls = new Dictionary<int, string>
        {
            { 0, LocalizedResources.SleepStats_SegmentDiagram },
            { 1, LocalizedResources.SleepStats_SegmentDiagramWithEvents },
            { 2, LocalizedResources.SleepStats_DiagramMonth },
            { 3, LocalizedResources.SleepStats_SegmentChart },
            { 4, LocalizedResources.Reports_TagsDistribution_Title },
            { 5, LocalizedResources.Reports_Common_Title },
        };

        private ObservableCollection<ISelectable<int>> _topFilters = new();
        #endregion

        #region Constructors

        public ReportsRootViewModel()
        {
            List<ISelectable<int>> topFilters = new();
            foreach (var statControl in _statControls)
            {
                // Id 4 gets no filter when tags are off, so the strip then holds five items
                // instead of six.
                if (statControl.Key == 4 && !AppFeatures.WithTags)
                    continue;

                // The item whose id matches the saved report starts selected, so the last choice
                // is shown.
                var filter = new SelectableItem<int>(statControl.Key, statControl.Value, ReportsAndDiagramPreferences.Reports_SelectedReport == statControl.Key)
                {
                    TapCommand = SelectTopFilterCommand,
                };
                topFilters.Add(filter);
            }

            UiListHelper.SetFirstAndLast(topFilters);

            TopFilters = new ObservableCollection<ISelectable<int>>(topFilters);
        }

        #endregion

        /// <summary>
        /// Every read builds a new command, so each filter gets its own instance.
        /// </summary>
        private ICommand SelectTopFilterCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTopFilter);
        public ICommand GoToStatsSettingsCommand => CommandHelper.Create(OnGoToStatsSettings);

        #region Handlers

        /// <summary>
        /// Ignores null, a re-tap of the current report, and taps that arrive while another action
        /// holds InputTransparent.
        /// </summary>
        private void OnSelectTopFilter(ISelectable<int> item)
        {
            if (item == null) return;
            if (item.Id == SelectedReport) return;
            if (InputTransparent) return;

            InputTransparent = true;
            item.SetSelection(TopFilters);

            // Persists the id and raises the change notifications before the view is told to
            // rebuild its controls.
            SelectedReport = item.Id;
            NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty);

            InputTransparent = false;
        }

        private async Task OnGoToStatsSettings()
        {
            if(InputTransparent) return;
            
            InputTransparent = true;
            
            // Settings exist only for the chart report (id 3); for any other report the tap does
            // nothing.
            if (IsChartActive)
            {
                await Shell.Current.GoToAsync("ChartSettingsPage");
            }
            
            InputTransparent = false;
        }

        #endregion

        #region Public

        public ObservableCollection<ISelectable<int>> TopFilters
        {
            get => _topFilters;
            private set => SetProperty(ref _topFilters, value);
        }

        /// <summary>
        /// There is no backing field, so reads and writes go straight to preferences. The setter
        /// never checks for an equal value and raises every notification on each write. The toolbar
        /// event fires between the name and flag notifications.
        /// </summary>
        public int SelectedReport
        {
            get => ReportsAndDiagramPreferences.Reports_SelectedReport;
            set
            {
                ReportsAndDiagramPreferences.Reports_SelectedReport = value;
                OnPropertyChanged(nameof(SelectedReport));
                OnPropertyChanged(nameof(SelectedReportName));
                
                UpdateToolbarEvent?.Invoke(this, EventArgs.Empty);
                
                OnPropertyChanged(nameof(IsDiagramActive));
                OnPropertyChanged(nameof(IsDiagramWithEventsActive));
                OnPropertyChanged(nameof(IsMonthDiagramActive));
                OnPropertyChanged(nameof(IsChartActive));
                OnPropertyChanged(nameof(IsSummaryActive));
            }
        }

        /// <summary>
        /// Falls back to an empty string when the stored id is not a known key, for example 7.
        /// </summary>
        public string SelectedReportName => _statControls.ContainsKey(SelectedReport)
            ? _statControls[SelectedReport]
            : string.Empty;

        public bool IsDiagramActive => SelectedReport == 0;
        public bool IsDiagramWithEventsActive => SelectedReport == 1;
        public bool IsMonthDiagramActive => SelectedReport == 2;
        public bool IsChartActive => SelectedReport == 3;

        public bool IsSettingsVisible => IsChartActive;
        public bool IsSummaryActive => SelectedReport == 5;

        /// <summary>
        /// On phones the padding is 8 left and right with none top and bottom; other devices keep
        /// the base value.
        /// </summary>
        public override Thickness LeftRightPadding => DeviceHelper.IsPhone ? new Thickness(8, 0) : base.LeftRightPadding;

        #endregion

        #region Private

        /// <summary>
        /// Only asks the view to refresh; the selected report is left unchanged.
        /// </summary>
        private void OnChildChanged()
        {
            NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
