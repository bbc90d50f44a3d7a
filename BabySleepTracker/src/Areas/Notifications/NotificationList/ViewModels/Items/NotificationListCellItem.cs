/*
 * Wraps a scheduled local notification request as a list cell. The constructor works out when it
 * will next fire and builds a localized remaining-time label. It also exposes the notification's
 * id, its description and a display string of the fire time. For daily and interval repeats, the
 * stored time moves forward in whole periods until it is no longer in the past.
 */
using System;
using System.Text;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Plugin.LocalNotification;
using Xamarin.Core;
using XamarinForms.Core.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Notifications.NotificationList.ViewModels.Items
{
    public sealed class NotificationListCellItem : CellItemBase
    {
        #region Fields

        private readonly NotificationRequest _innerItem;
        private string _restOfTime;

        #endregion

        public NotificationListCellItem(NotificationRequest innerItem)
        {
            _innerItem = innerItem;

            // calculate next notifytime
            if (_innerItem.Schedule.NotifyTime.HasValue)
            {
                if (_innerItem.Schedule.RepeatType == NotificationRepeat.No)
                {
                    NotifyTime = _innerItem.Schedule.NotifyTime.Value;
                }
                else if (_innerItem.Schedule.RepeatType == NotificationRepeat.Daily)
                {
                    DateTime nextTime = _innerItem.Schedule.NotifyTime.Value;
                    // Stepping one day at a time keeps the time of day. For example, 08:00
                    // yesterday with the clock at 10:00 today becomes 08:00 tomorrow.
                    while (nextTime < DateTime.Now)
                    {
                        nextTime = nextTime.Add(TimeSpan.FromDays(1));
                    }
                    NotifyTime = nextTime;
                }
                else if (_innerItem.Schedule.RepeatType == NotificationRepeat.TimeInterval)
                {
                    DateTime nextTime = _innerItem.Schedule.NotifyTime.Value;
                    while (nextTime < DateTime.Now)
                    {
                        // The step is the schedule's own repeat interval, so a 30-minute interval
                        // that started at 09:00, checked at 09:50, gives 10:00.
                        nextTime = nextTime.Add(_innerItem.Schedule.NotifyRepeatInterval.Value);
                    }
                    NotifyTime = nextTime;
                }

                string timespanString = StringHelper.GetHoursAndMinutesNominativeString(NotifyTime  - DateTime.Now);
                // An empty duration string is replaced by the localized less-than-a-minute text,
                // so the label is never left blank.
                if (string.IsNullOrEmpty(timespanString))
                {
                    timespanString = LocalizedResources.Common_Duration_LessMinute;
                }
                RestOfTime = $"{LocalizedResources.Rest}: {timespanString}";
            }
        }

        #region Properties

        public int NotificationId => _innerItem.NotificationId;
        public string Text => _innerItem.Description;
        public DateTime NotifyTime { get; private set; }
        public string DateString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(NotifyTime.ToString(TimeFormats.HH_mm));

                // The date is appended only for days after today, so a time later today shows just
                // hours and minutes.
                if (NotifyTime.Date > DateTime.Today.Date)
                {
                    sb.Append(", " + NotifyTime.ToString(DateFormats.dd_MMM));
                }

                return sb.ToString();
            }
        }
        public string RestOfTime
        {
            get => _restOfTime;
            // SetProperty lets the list be notified when the label is assigned in the constructor.
            private set => SetProperty(ref _restOfTime, value);
        }

        #endregion
    }
}
