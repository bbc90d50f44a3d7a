/*
 * Lets the user choose a time zone mode and, in custom mode, a fixed offset, through popups. Each
 * choice is written to TimeZoneSettings or TimeZoneHelper, and change notifications are raised for
 * the display properties that read those values. Both popup handlers share the InputTransparent
 * flag as a guard, so a tap that arrives while a popup is open is ignored. Choosing the Device
 * mode also switches off EnabledInEditors.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Converters;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using Rg.Plugins.Popup.Pages;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.DateAndTime
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed class TimeZoneSettingsViewModel : ViewModelBase
    {
        public ICommand ShowTimeZoneModePopupCommand =>
            CommandHelper.Create(OnShowTimeZoneModePopup);

        public ICommand ShowTimeZonePopupCommand =>
            CommandHelper.Create(OnShowTimeZonePopup);

        #region Private

        private async Task OnShowTimeZoneModePopup()
        {
            // A popup is already open from this view model, so this tap is dropped.
            if (InputTransparent)
                return;

            InputTransparent = true;

            // init config
            var values = Enum.GetValues(typeof(TimeZoneModeEnum)).Cast<TimeZoneModeEnum>().ToArray();
            var popupConfig = new SingleSelectionPopupConfig(LocalizedResources.TimeZone_Default);

            // fill config with items
            foreach (TimeZoneModeEnum value in values)
            {
                // Only the item that matches the stored mode starts out selected.
                var isSelected = TimeZoneSettings.TimeZone_TimeZoneMode == value;
                var name = LocalizationHelper.GetTimeZoneModeLocalization(value);
                popupConfig.Items.Add(new SelectableItem<TimeZoneModeEnum>(value, name, isSelected));
            }

            // show popup
            var popup = new SingleSelectionPopup(popupConfig);
            var popupResult = await PopupManager.ShowPopupAsync<ISelectable>(popup);
            if (popupResult.IsConfirmed)
            {
                // The cast relies on the popup returning one of the
                // SelectableItem<TimeZoneModeEnum> items added above.
                var selectedMode = ((ISelectable<TimeZoneModeEnum>) popupResult.Result).Id;
                TimeZoneSettings.TimeZone_TimeZoneMode = selectedMode;
                // Both properties are computed from the stored mode and have no field of their
                // own, so the view is told to read them again.
                OnPropertyChanged(nameof(SelectedTimeZoneMode));
                OnPropertyChanged(nameof(IsOptionsVisible));

                // Only Device mode changes the editor flag; choosing Custom leaves it as it was.
                if (selectedMode == TimeZoneModeEnum.Device)
                    EnabledInEditors = false;
            }

            // Clears the guard whether the popup was confirmed or dismissed.
            InputTransparent = false;
        }

        private async Task OnShowTimeZonePopup()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            // show popup
            var popupResult = await PopupManager.ShowTimeZonePopupAsync(TimeZoneHelper.SelectedTimeZone);
            if (popupResult.IsConfirmed)
            {
                // For this popup, the selected item's Id is the time zone offset as a TimeSpan.
                var selectedTimeZone = ((ISelectable<TimeSpan>) popupResult.Result).Id;
                TimeZoneHelper.SelectedTimeZone = selectedTimeZone;
                OnPropertyChanged(nameof(SelectedTimeZone));
            }

            InputTransparent = false;
        }

        #endregion

        #region Public

        public string SelectedTimeZoneMode =>
            LocalizationHelper.GetTimeZoneModeLocalization(TimeZoneSettings.TimeZone_TimeZoneMode);

        /// <summary>
        /// The offset options are shown only in Custom mode.
        /// </summary>
        public bool IsOptionsVisible =>
            TimeZoneSettings.TimeZone_TimeZoneMode == TimeZoneModeEnum.Custom;

        public string SelectedTimeZone =>
            TimeZoneOffsetConverter.Current.Convert(TimeZoneHelper.SelectedTimeZone).ToString();

        public bool EnabledInEditors
        {
            get => TimeZoneSettings.TimeZone_EnabledInEditors;
            set
            {
                // The value is stored in settings, and the setter raises the notification even
                // when the value has not changed.
                TimeZoneSettings.TimeZone_EnabledInEditors = value;
                OnPropertyChanged(nameof(EnabledInEditors));
            }
        }

        #endregion
    }
}
