/*
 * Drives the time calculator page, which has three modes picked from a row of top filter tabs:
 * date period, date and time, and sum. The selected mode is not kept in a field. SelectedIndex
 * reads and writes TimeCalcPreferences.LastSelected directly, so the choice persists and the three
 * visibility flags are derived from it. A tap on a tab goes through OnSelectTopFilter, which marks
 * the tapped tab and updates SelectedIndex. Reset clears the saved input of the visible mode only
 * and sends a message asking that mode's control to reinitialize.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.TimeCalc.Models;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.TimeCalc.ViewModels
{
    /// <summary>
    /// ViewModel страницы "Калькулятор времени".
    /// </summary>
    public sealed class TimeCalcViewModel : ViewModelBase
    {
        private ObservableCollection<ISelectable<int>> _topFilters = new ObservableCollection<ISelectable<int>>();

        #region Ctor.

        public TimeCalcViewModel()
        {
            // Ids 0, 1 and 2 are the values stored in LastSelected and compared by the three
            // visibility flags, so they must keep matching those flags. Each tab starts selected
            // only if its id equals the saved value.
            var topFilters = new List<ISelectable<int>>
            {
                new SelectableItem<int>(0, LocalizedResources.DatePeriod, TimeCalcPreferences.LastSelected == 0),
                new SelectableItem<int>(1, LocalizedResources.DateAndTime, TimeCalcPreferences.LastSelected == 1),
                new SelectableItem<int>(2, LocalizedResources.Sum, TimeCalcPreferences.LastSelected == 2)
            };
            
            foreach (var filterItem in topFilters)
            {
                // The SelectTopFilterCommand getter calls CommandHelper.Create on each read, so
                // this is evaluated once per item, always wrapping the same handler.
                filterItem.TapCommand = SelectTopFilterCommand;
            }
            
            UiListHelper.SetFirstAndLast(topFilters);
            TopFilters = new ObservableCollection<ISelectable<int>>(topFilters);

            // The value written back is the one already stored. What matters is that the setter
            // raises notifications for the index and all three visibility flags, so bindings start
            // in the saved mode.
            SelectedIndex = TimeCalcPreferences.LastSelected;
        }

        #endregion

        #region Private properties.

        private ICommand SelectTopFilterCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTopFilter);

        #endregion

        #region Public properties.

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            return base.OnAppearingAsync(navParameters);
        }

        public ObservableCollection<ISelectable<int>> TopFilters
        {
            get => _topFilters;
            private set => SetProperty(ref _topFilters, value);
        }

        public int SelectedIndex
        {
            get => TimeCalcPreferences.LastSelected;
            set
            {
                // The preference is written before the notifications, so the visibility getters,
                // which read SelectedIndex back from it, already see the new mode.
                TimeCalcPreferences.LastSelected = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsPeriodByDatesVisible));
                OnPropertyChanged(nameof(IsEndDateByPeriodVisible));
                OnPropertyChanged(nameof(IsTimeCalcVisible));
            }
        }

        public bool IsPeriodByDatesVisible => SelectedIndex == 0;
        public bool IsEndDateByPeriodVisible => SelectedIndex == 1;
        public bool IsTimeCalcVisible => SelectedIndex == 2;

        #endregion

        #region Commands.

        public ICommand ResetCommand => CommandHelper.Create(OnReset);

        #endregion

        #region Command handlers.

        private void OnSelectTopFilter(ISelectable<int> item)
        {
            if (item == null)
                return;

            // InputTransparent doubles as a reentrancy guard: while it is set, further taps are
            // ignored.
            if (InputTransparent)
                return;

            InputTransparent = true;

            SelectableHelper.SetSelection(item, TopFilters);

            // Id is the mode number. For example, tapping the Sum tab (id 2) sets SelectedIndex to
            // 2, which makes IsTimeCalcVisible true and the other two flags false.
            SelectedIndex = item.Id;

            InputTransparent = false;
        }

        private void OnReset()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // Only the branch for the visible mode runs, so the saved input of the other two modes
            // is kept. If LastSelected holds a value outside 0 to 2, no branch matches and nothing
            // is reset.
            if (IsPeriodByDatesVisible)
            {
                TimeCalcPreferences.LastPeriodInput = null;
                EventAggregator.SendMessage(new InitLastPeriodControlMessage());
            }
            else if (IsEndDateByPeriodVisible)
            {
                TimeCalcPreferences.LastDateAndTimeInput = null;
                EventAggregator.SendMessage(new InitEndDateControlMessage());
            }
            else if (IsTimeCalcVisible)
            {
                TimeCalcPreferences.LastTimeCalcInput = null;
                EventAggregator.SendMessage(new InitTimeCalcControlMessage());
            }

            InputTransparent = false;
        }

        #endregion
    }
}
