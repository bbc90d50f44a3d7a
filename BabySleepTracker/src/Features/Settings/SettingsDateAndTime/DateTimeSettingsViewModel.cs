/*
 * A settings screen where the user picks a time format, a date format, a time zone mode and a
 * manual time zone offset. Each picker command builds a single-selection popup from the enum's
 * values, marks the stored preference as selected and, on confirm, writes the preference and
 * raises PropertyChanged for the display properties built from it. InputTransparent is shared by
 * all four handlers: each handler sets it before its popup opens and clears it afterwards, so a
 * second tap during an open popup returns at once. The display properties read preferences and the
 * current time on every get, so the view updates only when notified.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator.Settings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Settings.SettingsDateAndTime
{
   public sealed class DateTimeSettingsViewModel : ViewModelBase
   {
      public DateTimeSettingsViewModel()
      {
      }

      /// <summary>
      /// Expression-bodied, so every read of the property calls CommandHelper.Create again rather
      /// than returning one cached command.
      /// </summary>
      public ICommand ShowTimeFormatPopupCommand => CommandHelper.Create(OnShowTimeFormatPopup);

      public ICommand ShowDateFormatPopupCommand => CommandHelper.Create(OnShowDateFormatPopup);

      public ICommand ShowTimeZoneModePopupCommand => CommandHelper.Create(OnShowTimeZoneModePopup);

      public ICommand ShowTimeZonePopupCommand => CommandHelper.Create(OnShowTimeZonePopup);

      private async Task OnShowTimeFormatPopup()
      {
         // Another popup is already open; a repeated tap does nothing.
         if (InputTransparent)
         {
            return;
         }

         InputTransparent = true;

         // Enum.GetValues returns the values sorted by their underlying numbers, so the popup
         // lists options in that order.
         TimeFormatEnum[] timeFormats = (TimeFormatEnum[])Enum.GetValues(typeof(TimeFormatEnum));

         var config = new SingleSelectionPopupConfig(LocalizedResources.DateTimeSettings_TimeFormat);
         foreach (TimeFormatEnum timeFormat in timeFormats)
         {
            // One item is pre-selected when the stored format matches an enum value.
            bool isSelected = DateAndTimePreferences.TimeFormat == timeFormat;
            string title = L10nHelper.GetTimeFormatLocalization(timeFormat);
            config.Items.Add(new SelectableItem<TimeFormatEnum>(timeFormat, title, isSelected));
         }

         // The cast below relies on the confirmed result being one of the TimeFormatEnum items
         // added above.
         PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(config));
         if (result.IsConfirmed)
         {
            DateAndTimePreferences.TimeFormat = ((ISelectable<TimeFormatEnum>)result.Result).Id;
            OnPropertyChanged(nameof(SelectedTimeFormatString));
            // The sample time is re-read from the preference, so it must be re-notified along with
            // the format name.
            OnPropertyChanged(nameof(CurrentTimeString));
            // Only a time format change also flags the sleep and event list pages under
            // NeedRefreshDataKey; a date format change only sends its message.
            EventAggregator.SendMessage(new TimeFormatChangedMessage());

            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
            NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
         }

         InputTransparent = false;
      }

      private async Task OnShowDateFormatPopup()
      {
         if (InputTransparent)
         {
            return;
         }

         InputTransparent = true;

         DateFormatEnum[] dateFormats = (DateFormatEnum[])Enum.GetValues(typeof(DateFormatEnum));

         var config = new SingleSelectionPopupConfig(LocalizedResources.DateTimeSettings_DateFormat);
         foreach (DateFormatEnum dateFormat in dateFormats)
         {
            bool isSelected = DateAndTimePreferences.DateFormat == dateFormat;
            string title = L10nHelper.GetDateFormatLocalization(dateFormat);
            config.Items.Add(new SelectableItem<DateFormatEnum>(dateFormat, title, isSelected));
         }

         PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(config));
         if (result.IsConfirmed)
         {
            // The preference is saved before the message is sent, so receivers read the new
            // format.
            DateAndTimePreferences.DateFormat = ((ISelectable<DateFormatEnum>)result.Result).Id;
            EventAggregator.SendMessage(new DateFormatChangedMessage());
            OnPropertyChanged(nameof(SelectedDateFormatString));
            OnPropertyChanged(nameof(CurrentDateString));
         }

         InputTransparent = false;
      }

      private async Task OnShowTimeZoneModePopup()
      {
         if (InputTransparent)
         {
            return;
         }

         InputTransparent = true;

         TimeZoneModeEnum[] timeZoneModes = (TimeZoneModeEnum[])Enum.GetValues(typeof(TimeZoneModeEnum));

         var config = new SingleSelectionPopupConfig(LocalizedResources.TimeZone_Default);
         foreach (TimeZoneModeEnum timeZoneMode in timeZoneModes)
         {
            bool isSelected = DateAndTimePreferences.TimeZone_TimeZoneMode == timeZoneMode;
            string title = L10nHelper.GetTimeZoneModeLocalization(timeZoneMode);
            config.Items.Add(new SelectableItem<TimeZoneModeEnum>(timeZoneMode, title, isSelected));
         }

         PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(config));
         if (result.IsConfirmed)
         {
            var timeZoneMode = ((ISelectable<TimeZoneModeEnum>)result.Result).Id;
            DateAndTimePreferences.TimeZone_TimeZoneMode = timeZoneMode;
            OnPropertyChanged(nameof(SelectedTimeZoneMode));
            // IsOptionsVisible and SelectedTimeZone depend on the mode, so both must be refreshed
            // with it.
            OnPropertyChanged(nameof(IsOptionsVisible));
            OnPropertyChanged(nameof(SelectedTimeZone));

            // Leaving Auto mode keeps EnabledInEditors as it was; only choosing Auto
            // forces it off.
            if (timeZoneMode == TimeZoneModeEnum.Auto)
            {
               // Assigning through the property writes the preference and raises its own change
               // notification.
               EnabledInEditors = false;
            }
         }

         InputTransparent = false;
      }

      private async Task OnShowTimeZonePopup()
      {
         if (InputTransparent)
         {
            return;
         }

         InputTransparent = true;

         (bool isConfirmed, TimeSpan result) = await PopupManager.ShowTimeZonePopupAsync(TimeZoneHelper.SelectedOffset);
         if (isConfirmed)
         {
            TimeZoneHelper.SelectedOffset = result;
            OnPropertyChanged(nameof(SelectedTimeZone));
         }

         InputTransparent = false;
      }

      public string SelectedTimeFormatString => L10nHelper.GetTimeFormatLocalization(DateAndTimePreferences.TimeFormat);

      /// <summary>
      /// Built from the current time on each read, so the shown time is only as fresh as the last
      /// notification.
      /// </summary>
      public string CurrentTimeString => I18nHelper.Time(NodaTimeHelper.Now, null);

      public string SelectedDateFormatString => L10nHelper.GetDateFormatLocalization(DateAndTimePreferences.DateFormat);

      public string CurrentDateString
      {
         get
         {
            // Five samples of the current date, one per line; the last uses Append so the text
            // ends without a trailing line break.
            var builder = new System.Text.StringBuilder();
            builder.AppendLine(I18nHelper.DateShort(NodaTimeHelper.Now));
            builder.AppendLine(I18nHelper.DateMedium(NodaTimeHelper.Now));
            builder.AppendLine(I18nHelper.DateFull(NodaTimeHelper.Now));
            builder.AppendLine(I18nHelper.DayMonthShort(NodaTimeHelper.Now));
            builder.Append(I18nHelper.DayMonthFull(NodaTimeHelper.Now));

            return builder.ToString();
         }
      }

      public string SelectedTimeZoneMode => L10nHelper.GetTimeZoneModeLocalization(DateAndTimePreferences.TimeZone_TimeZoneMode);

      /// <summary>
      /// True only in Manual mode; every other mode hides the offset and editor options.
      /// </summary>
      public bool IsOptionsVisible => DateAndTimePreferences.TimeZone_TimeZoneMode == TimeZoneModeEnum.Manual;

      public string SelectedTimeZone => TimeZoneHelper.TimeZoneToString(TimeZoneHelper.SelectedOffset);

      /// <summary>
      /// No backing field: reads and writes go straight to the stored preference.
      /// </summary>
      public bool EnabledInEditors
      {
         get => DateAndTimePreferences.TimeZone_EnabledInEditors;
         set
         {
            DateAndTimePreferences.TimeZone_EnabledInEditors = value;
            OnPropertyChanged(nameof(EnabledInEditors));
         }
      }
   }
}
