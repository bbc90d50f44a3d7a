/*
 * Drives the time-calculator screen, which has three modes: date period, date and time, and sum.
 * The constructor builds three selectable tabs and marks the one whose id equals
 * TimeCalcSettings.LastSelected. Tapping a tab moves the selection and writes the new id to that
 * setting. The three visibility flags are computed from it. Reset clears only the stored input for
 * the visible mode and sends that mode's init message, so its control can rebuild itself.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.TimeCalc.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.TimeCalc.ViewModels
{
    public sealed class TimeCalcViewModel : ViewModelBase
    {
        public TimeCalcViewModel()
        {
            // Each tab's id is also its mode number: 0, 1 or 2. This must stay in step with the
            // three visibility properties below.
            var topFilters = new List<ISelectable<int>>
            {
                new SelectableItem<int>(0, LocalizedResources.DatePeriod, TimeCalcSettings.LastSelected == 0),
                new SelectableItem<int>(1, LocalizedResources.DateAndTime, TimeCalcSettings.LastSelected == 1),
                new SelectableItem<int>(2, LocalizedResources.Sum, TimeCalcSettings.LastSelected == 2)
            };

            // Each tab gets its command here, so tapping it reaches OnSelectTopFilter with the tab
            // passed in.
            foreach (var item in topFilters)
                item.TapCommand = SelectTopFilterCommand;

            UiListHelper.SetFirstAndLast(topFilters);
            TopFilters = new ObservableCollection<ISelectable<int>>(topFilters);

            // The value is written back to itself. The point of this is the notifications that the
            // setter raises, so the visibility bindings start out correct.
            SelectedIndex = TimeCalcSettings.LastSelected;
        }
        
        public override Task OnAppearingAsync(IDictionary<string, object> navParameters) => base.OnAppearingAsync(navParameters);

        #region --Private commands--

        private ICommand SelectTopFilterCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTopFilter);

        public ICommand ResetCommand => CommandHelper.Create(OnReset);

        #endregion

        #region --Private methods--

        private void OnSelectTopFilter(ISelectable<int> item)
        {
            if(item is null)
                return;
            // InputTransparent works as a busy flag. A tap that arrives while another handler has
            // it set is ignored.
            if (InputTransparent)
                return;

            InputTransparent = true;
            // The highlight in TopFilters is updated before SelectedIndex, so the tab bar and the
            // visible mode change together.
            SelectableHelper.SetSelection(item, TopFilters);
            SelectedIndex = item.Id;
            InputTransparent = false;
        }

        private void OnReset()
        {
            if (InputTransparent)
                return;
            
            InputTransparent = true;

            // Only one branch runs. With SelectedIndex = 1 only LastDateAndTimeInput is cleared
            // and only InitEndDateControlMessage is sent. An index outside 0–2 matches no branch,
            // so reset does nothing.
            if (IsPeriodByDatesVisible)
            {
                TimeCalcSettings.LastPeriodInput = null;
                EventAggregator.SendMessage(new InitLastPeriodControlMessage());
            }
            else if (IsEndDateByPeriodVisible)
            {
                TimeCalcSettings.LastDateAndTimeInput = null;
                EventAggregator.SendMessage(new InitEndDateControlMessage());
            }
            else if (IsTimeCalcVisible)
            {
                TimeCalcSettings.LastTimeCalcInput = null;
                EventAggregator.SendMessage(new InitTimeCalcControlMessage());
            }
            
            InputTransparent = false;
        }

        #endregion

        #region --Properties--

        private ObservableCollection<ISelectable<int>> _topFilters = new ObservableCollection<ISelectable<int>>();
        public ObservableCollection<ISelectable<int>> TopFilters { get => _topFilters; private set => SetProperty(ref _topFilters, value); }
        
        public int SelectedIndex
        {
            // There is no backing field. The selection lives only in
            // TimeCalcSettings.LastSelected.
            get => TimeCalcSettings.LastSelected;
            set
            {
                TimeCalcSettings.LastSelected = value;
                OnPropertyChanged(nameof(SelectedIndex));
                // The three Is…Visible properties are derived from SelectedIndex and have no
                // setters, so their change must be announced here or bound panels would not
                // switch.
                OnPropertyChanged(nameof(IsPeriodByDatesVisible));
                OnPropertyChanged(nameof(IsEndDateByPeriodVisible));
                OnPropertyChanged(nameof(IsTimeCalcVisible));
            }
        }
        public bool IsPeriodByDatesVisible => SelectedIndex == 0;
        public bool IsEndDateByPeriodVisible => SelectedIndex == 1;
        public bool IsTimeCalcVisible => SelectedIndex == 2;
        
        #endregion
    }
}
