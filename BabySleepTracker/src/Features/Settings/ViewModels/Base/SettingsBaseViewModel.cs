/*
 * Abstract base for settings screens that show a list of stats items split across two tabs, Active
 * (id 0) and Inactive (id 1). The constructor builds both tabs and wires each one to the
 * tab-change command. Derived classes must implement OnChangeTab and OnReset and fill Items. They
 * may also override OnChangeSettingsOrder. NoItems reports whether Items is empty.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Settings.ViewModels.Items;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;

namespace BabySleepTracker.Features.Settings.ViewModels.Base
{
    public abstract class SettingsBaseViewModel : ViewModelBase
    {
        protected SettingsBaseViewModel()
        {
            // Ids 0 and 1 are the values OnChangeTab receives through item.Id. Only tab 0 starts
            // selected.
            Tabs.Add(new SelectableItem<int>(0, LocalizedResources.Common_Active, isSelected: true) { TapCommand = ChangeTabCommand });
            Tabs.Add(new SelectableItem<int>(1, LocalizedResources.Common_Inactive) { TapCommand = ChangeTabCommand });
            
            // Runs after both tabs are added, so the helper sees the complete list.
            UiListHelper.SetFirstAndLast(Tabs);
        }
        
        public ObservableCollection<ISelectable<int>> Tabs { get; } = new();

        public ObservableRangeCollection<StatsSettingsItemViewModel> Items { get; } = new();
        
        /// <summary>
        /// Expression-bodied, so each read creates a new command through CommandHelper.Create. The
        /// constructor reads it once per tab, so each tab holds its own instance wrapping
        /// OnChangeTab.
        /// </summary>
        private ICommand ChangeTabCommand => CommandHelper.Create<ISelectable<int>>(OnChangeTab);

        #region Commands

        public ICommand ChangeOrderCommand => CommandHelper.Create(OnChangeSettingsOrder);
        
        public ICommand ResetCommand => CommandHelper.Create(OnReset);

        #endregion

        #region Command handlers

        protected abstract Task OnChangeTab(ISelectable<int> item);
        
        /// <summary>
        /// The default does nothing and completes at once. Override it only where reordering
        /// applies.
        /// </summary>
        protected virtual Task OnChangeSettingsOrder()
        {
            return Task.CompletedTask;
        }
        
        protected abstract Task OnReset();

        #endregion

        /// <summary>
        /// Evaluated from Items on every read; no value is stored.
        /// </summary>
        public bool NoItems => !Items.Any();
    }
}
