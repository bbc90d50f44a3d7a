/*
 * Lets the user pick how sync is automated and toggle when it runs, reading and writing each value
 * straight through SyncPreferences, so the view model holds no copy of its own. Choosing an
 * automation mode opens a single-selection popup with one entry per enum value. A confirmed choice
 * is saved, the views of the derived properties are refreshed, and the background sync state is
 * re-sent. The automation mode and the background toggle both feed EnableDisableWorkManager, which
 * turns them into one on/off message for background sync.
 */
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.BackgroundSync;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace BabySleepTracker.Features.Settings.SettingsUserProfile
{
    public sealed class SettingsUserProfileViewModel : ViewModelBase
    {
        public ICommand ShowSyncOptionsCommand => CommandHelper.Create(OnShowSyncOptions);

        private async Task OnShowSyncOptions()
        {
            // InputTransparent acts as a busy flag, so a second tap while the popup is open
            // returns at once.
            if (InputTransparent == true)
                return;

            InputTransparent = true;

            SingleSelectionPopupConfig config = new SingleSelectionPopupConfig(LocalizedResources.SyncAutomation);

            // One item is built for each enum value, and the one that matches the stored
            // preference is pre-selected.
            foreach (SyncAutomationTypeEnum automation in (SyncAutomationTypeEnum[])Enum.GetValues(typeof(SyncAutomationTypeEnum)))
            {
                SelectableItem<SyncAutomationTypeEnum> item = new SelectableItem<SyncAutomationTypeEnum>(automation, L10nHelper.GetSyncAutomationLocalization(automation))
                {
                    IsSelected = automation == SyncPreferences.Sync_SyncAutomation,
                };

                config.Items.Add(item);
            }


            SingleSelectionPopup popup = new SingleSelectionPopup(config);

            PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync<ISelectable>(popup);
            if (result.IsConfirmed == true)
            {
                // The cast relies on the confirmed result being one of the
                // SelectableItem<SyncAutomationTypeEnum> entries added above.
                SyncPreferences.Sync_SyncAutomation = ((ISelectable<SyncAutomationTypeEnum>)result.Result).Id;

                // These three properties are computed from the preference and have no setters, so
                // they must be notified by hand after the preference changes.
                OnPropertyChanged(nameof(IsSyncOptionsVisible));
                OnPropertyChanged(nameof(CurrentSyncAutomationTypeText));
                OnPropertyChanged(nameof(CurrentSyncAutomationTypeHint));

                // Background sync depends on the automation mode as well as the toggle, so
                // changing the mode must re-send its state.
                EnableDisableWorkManager();
            }

            InputTransparent = false;
        }

        public string CurrentSyncAutomationTypeText => L10nHelper.GetSyncAutomationLocalization(SyncPreferences.Sync_SyncAutomation);

        public string CurrentSyncAutomationTypeHint => L10nHelper.GetSyncAutomationHintLocalization(SyncPreferences.Sync_SyncAutomation);

        public bool IsSyncOptionsVisible => SyncPreferences.Sync_SyncAutomation == SyncAutomationTypeEnum.Auto;
        public bool SyncOnStart
        {
            get { return SyncPreferences.Sync_SyncOnStartAllowed; }
            set
            {
                SyncPreferences.Sync_SyncOnStartAllowed = value;
                OnPropertyChanged(nameof(SyncOnStart));
            }
        }

        public bool SyncOnMinimize
        {
            get { return SyncPreferences.Sync_SyncOnMinimizeAllowed; }
            set
            {
                SyncPreferences.Sync_SyncOnMinimizeAllowed = value;
                OnPropertyChanged(nameof(SyncOnMinimize));
            }
        }

        public bool SyncInBackground
        {
            get { return SyncPreferences.Sync_SyncInBackgroundAllowed; }
            set
            {
                SyncPreferences.Sync_SyncInBackgroundAllowed = value;
                OnPropertyChanged(nameof(SyncInBackground));

                // Turning the background toggle on only enables background sync when the mode is
                // also Auto.
                EnableDisableWorkManager();
            }
        }

        /// <summary>
        /// Sends true only when the mode is Auto and background sync is allowed. For example, Auto
        /// with background off sends false, and any other mode sends false whatever the toggle
        /// says. A message goes out on every call, even when the state has not changed.
        /// </summary>
        private void EnableDisableWorkManager()
        {
            if (SyncPreferences.Sync_SyncAutomation == SyncAutomationTypeEnum.Auto
                    && SyncPreferences.Sync_SyncInBackgroundAllowed == true)
            {
                EventAggregator.SendMessage(new BackgroundSyncStateMessage(true));
            }
            else
            {
                EventAggregator.SendMessage(new BackgroundSyncStateMessage(false));
            }
        }
    }
}
