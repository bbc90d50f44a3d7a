/*
 * Hosts the reports screen, where a row of selectable filters picks which report is shown and the
 * choice is stored in ReportPreferences. Selecting a filter stores the new index, raises
 * notifications for the name and each active flag, and asks the toolbar to update. It then raises
 * NeedRefreshControlsEvent for listeners to refresh. Child-selection messages are subscribed only
 * while the page is visible and trigger the same refresh, and the InputTransparent flag drops taps
 * during a selection or navigation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Messages.Children;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.ViewModels
{
    /// <summary>
    /// Корневой элемент статистики (0 - диаграмма дня, 1 - диаграмма с событиями, 2 - диаграмма за месяц, 3 - график)
    /// </summary>
   public sealed class ReportsRootViewModel : ViewModelBase
    {

        /// <summary>Запрашивает обновление контрола</summary>
        public event EventHandler NeedRefreshControlsEvent;

        /// <summary>Нужно обновить верхнюю панель</summary>
        public event EventHandler UpdateToolbarEvent;

        /// <summary>
        /// Both child-selection messages route to the same refresh handler, and OnDisappearing
        /// removes these subscriptions again.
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

        /// <summary>Выбор контрола</summary>
        private readonly IDictionary<int, string> _statControls = new Dictionary<int, string>
                                                                      {
                                                                          { 0, LocalizedResources.SleepStats_SegmentDiagram },
                                                                          {
                                                                              1,
                                                                              LocalizedResources.SleepStats_SegmentDiagramWithEvents
                                                                          },
                                                                          { 2, LocalizedResources.SleepStats_DiagramMonth },
                                                                          { 3, LocalizedResources.SleepStats_SegmentChart },
                                                                          { 4, LocalizedResources.Reports_TagsDistribution_Title },
                                                                          { 5, LocalizedResources.Reports_Common_Title }
                                                                      };

        private ObservableCollection<ISelectable<int>> _topFilters = new ObservableCollection<ISelectable<int>>();
        /// <summary>
        /// Builds one filter per dictionary entry, skipping the tags report when that feature is
        /// off, and selects the one whose key equals the stored report. If the stored key matches
        /// no built item, for example 4 with tags disabled, nothing starts selected.
        /// </summary>
        public ReportsRootViewModel()
        {
            List<ISelectable<int>> items = new List<ISelectable<int>>();
            foreach(KeyValuePair<int,string> pair in _statControls)
            {
                if(pair.Key == 4 && !AppFeatureHelper.WithTags)
                {
                    continue;
                }
                // SelectTopFilterCommand is expression-bodied, so each item receives the result of
                // a fresh CommandHelper.Create call.
                SelectableItem<int> item = new SelectableItem<int>(pair.Key, pair.Value, ReportPreferences.Reports_SelectedReport == pair.Key)
                                               {
                                                   TapCommand = SelectTopFilterCommand
                                               };
                items.Add(item);
            }
            UiListHelper.SetFirstAndLast(items);
            TopFilters = new ObservableCollection<ISelectable<int>>(items);
        }

        private ICommand SelectTopFilterCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTopFilter);
        public ICommand GoToStatsSettingsCommand => CommandHelper.Create(OnGoToStatsSettings);
        /// <summary>
        /// Ignores null, the already selected report, and taps that arrive while InputTransparent
        /// is set. SelectedReport is assigned before NeedRefreshControlsEvent fires, so listeners
        /// read the new index and its active flags.
        /// </summary>
        private void OnSelectTopFilter(ISelectable<int> item)
        {
            if(item == null)
            {
                return;
            }
            if(item.Id == SelectedReport)
            {
                return;
            }
            if(InputTransparent)
            {
                return;
            }
            InputTransparent = true;
            SelectableHelper.SetSelection(item, TopFilters);
            SelectedReport = item.Id;
            NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty);
            InputTransparent = false;
        }

        /// <summary>
        /// Navigates to ChartSettingsPage only when the chart report (3) is active; otherwise it
        /// just sets and clears the flag. The flag stays set across the await, so further taps are
        /// dropped until navigation completes.
        /// </summary>
        private async Task OnGoToStatsSettings()
        {
            if(InputTransparent)
            {
                return;
            }
            InputTransparent = true;
            if(IsChartActive)
            {
                await Shell.Current.GoToAsync("ChartSettingsPage");
            }
            InputTransparent = false;
        }

        public ObservableCollection<ISelectable<int>> TopFilters
        {
            get => _topFilters;
            private set => SetProperty(ref _topFilters, value);
        }

        /// <summary>
        /// Reads and writes ReportPreferences directly, so the choice outlives this view model. The
        /// setter raises every notification and the toolbar event even when the value is unchanged.
        /// </summary>
        public int SelectedReport
        {
            get => ReportPreferences.Reports_SelectedReport;
            set
            {
                ReportPreferences.Reports_SelectedReport = value;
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
        /// Checks ContainsKey first, so a stored key outside 0 to 5 yields an empty string. Key 4
        /// still resolves when tags are off, because the dictionary keeps it.
        /// </summary>
        public string SelectedReportName => _statControls.ContainsKey(SelectedReport) ? _statControls[SelectedReport] : string.Empty;

        /// <summary>
        /// Each flag compares against a dictionary key: 0, 1, 2, 3 and 5, while 4 has no flag here.
        /// </summary>
        public bool IsDiagramActive => SelectedReport == 0;

        public bool IsDiagramWithEventsActive => SelectedReport == 1;

        public bool IsMonthDiagramActive => SelectedReport == 2;

        public bool IsChartActive => SelectedReport == 3;

        public bool IsSettingsVisible => IsChartActive;

        public bool IsSummaryActive => SelectedReport == 5;

        /// <summary>
        /// Phones use 8 on the left and right with no vertical padding, and other devices keep the
        /// base padding.
        /// </summary>
        public override Thickness LeftRightPadding => DeviceHelper.IsPhone ? new Thickness(8, 0) : base.LeftRightPadding;

        /// <summary>
        /// A child change leaves SelectedReport as it is and only asks listeners to refresh.
        /// </summary>
        private void OnChildChanged() => NeedRefreshControlsEvent?.Invoke(this, EventArgs.Empty);
    }
}
