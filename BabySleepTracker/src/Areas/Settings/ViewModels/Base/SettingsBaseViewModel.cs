/*
 * Abstract base for settings view models that keep stats items in two observable lists, active and
 * disabled. Derived classes can swap either list only through the protected setters. The class
 * exposes a reorder command that takes an int index and a reset command that every subclass must
 * supply.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Settings.ViewModels.Items;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.Views;

namespace BabySleepTracker.Areas.Settings.ViewModels.Base
{
    public abstract class SettingsBaseViewModel : ViewModelBase
    {
        private ObservableCollection<StatsSettingsItemViewModel> _enabledItems = new ObservableCollection<StatsSettingsItemViewModel>();

        private ObservableCollection<StatsSettingsItemViewModel> _disabledItems = new ObservableCollection<StatsSettingsItemViewModel>();

        /// <summary>
        /// The expression body builds a new command through CommandHelper on every read.
        /// </summary>
        public ICommand ChangeOrderCommand => CommandHelper.Create<int>(OnChangeSettingsOrder);

        public ICommand ResetCommand => CommandHelper.Create(OnReset);

        public ObservableCollection<StatsSettingsItemViewModel> ActiveItems
        {
            get=>_enabledItems;
            protected set => SetProperty(ref _enabledItems, value);
        }

        public ObservableCollection<StatsSettingsItemViewModel> DisabledItems
        {
            get=>_disabledItems;
            protected set => SetProperty(ref _disabledItems, value);
        }

        /// <summary>
        /// By default this does nothing and returns a completed task, so awaiting callers continue
        /// at once.
        /// </summary>
        protected virtual Task OnChangeSettingsOrder(int index)
        {
            return Task.CompletedTask;
        }

        protected abstract Task OnReset();
    }
}
