/*
 * Wraps a pending local notification request as a list cell, working out once, at construction,
 * when it will next fire and a localized "rest" text for the time left until then. One-off
 * requests keep their scheduled time. Daily and interval repeats step their stored start time
 * forward by a day or by the repeat interval until it is no longer in the past. Neither value is
 * recomputed later, so a list wanting current figures must build new items. DateString shows the
 * time, and adds day and month only when the fire time falls after today.
 */
using System;
using System.Text;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Resources;
using Plugin.LocalNotification;

namespace BabySleepTracker.Areas.Notifications.List.ViewModels.Items
{
    public sealed class NotificationListCellItem : CellItemBase
    {
        private readonly NotificationRequest _innerItem;

        public NotificationListCellItem(NotificationRequest innerItem)
        {
            _innerItem = innerItem;
            // With no notify time the constructor returns here, leaving NotifyTime at
            // default(DateTime) and RestOfTime unset.
            if (!_innerItem.Schedule.NotifyTime.HasValue)
            {
                return;
            }

            string restOfTimeText;
            if (_innerItem.Schedule.RepeatType == NotificationRepeat.No)
            {
                NotifyTime = _innerItem.Schedule.NotifyTime.Value;
            }
            else if (_innerItem.Schedule.RepeatType == NotificationRepeat.Daily)
            {
                var tempTime = _innerItem.Schedule.NotifyTime.Value;
                // Example: a daily request first set for 07:00 three days ago, read at 10:00
                // today, is stepped forward four times and ends at 07:00 tomorrow.
                while (tempTime < NodaTimeHelper.Now)
                {
                    tempTime = tempTime.Add(TimeSpan.FromDays(1));
                }
                NotifyTime = tempTime;
            }
            else if (_innerItem.Schedule.RepeatType == NotificationRepeat.TimeInterval)
            {
                var tempTime = _innerItem.Schedule.NotifyTime.Value;
                while (tempTime < NodaTimeHelper.Now)
                {
                    // The interval is read with .Value, so a TimeInterval request must carry a
                    // repeat interval.
                    tempTime = tempTime.Add(_innerItem.Schedule.NotifyRepeatInterval.Value);
                }
                NotifyTime = tempTime;
            }

            // The remaining span is measured against the same clock helper as the stepping above,
            // so for a repeating request it is at most about one repeat step long.
            restOfTimeText = StringManager.GetHoursAndMinutesNominativeString(NotifyTime - NodaTimeHelper.Now);
            if (string.IsNullOrEmpty(restOfTimeText))
            {
                restOfTimeText = LocalizedResources.Common_Duration_LessMinute;
            }
            RestOfTime = LocalizedResources.Rest + ": " + restOfTimeText;
        }

        public int NotificationId => _innerItem.NotificationId;

        public string Text => _innerItem.Description;

        public DateTime NotifyTime { get; private set; }

        public string DateString
        {
            get
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.Append(NotifyTime.ToString(TimeFormats.HH_mm));
                // Example: 21:00 today shows only the time, while 07:00 tomorrow shows the time
                // followed by the day and month.
                if (NotifyTime.Date > NodaTimeHelper.Today.Date)
                {
                    stringBuilder.Append(", " + NotifyTime.ToString(DateFormats.dd_MMM));
                }
                return stringBuilder.ToString();
            }
        }

        private string _restOfTime;

        public string RestOfTime
        {
            get => _restOfTime;
            private set => SetProperty(ref _restOfTime, value);
        }
    }
}
