/*
 * Wraps one pending local-notification request as a list row and works out, once at construction,
 * the next time it fires and a localized "rest" label for how long remains. One-shot requests keep
 * their stored time. Daily and interval repeats are rolled forward from the stored time until they
 * are no longer before the helper's current time. DateString formats that time and adds a short
 * day-month part only when it falls after today.
 */
using System;
using System.Text;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Resources;
using Plugin.LocalNotification.Platforms.Shared;

namespace BabySleepTracker.Features.Notifications.List.ViewModels.Items
{
    public sealed class NotificationListCellItem : CellItemBase
    {
        private readonly NotificationRequest _innerItem;
        private string _restOfTime;
        
        public NotificationListCellItem(NotificationRequest innerItem)
        {
            _innerItem = innerItem;

            // Requests without a NotifyTime leave NotifyTime at default(DateTime) and RestOfTime
            // null. A repeat type other than the three handled also keeps the default NotifyTime,
            // but still gets a RestOfTime.
            if (_innerItem.Schedule.NotifyTime.HasValue)
            {
                if (_innerItem.Schedule.RepeatType == NotificationRepeat.No)
                {
                    NotifyTime = _innerItem.Schedule.NotifyTime.Value;
                }
                else if (_innerItem.Schedule.RepeatType == NotificationRepeat.Daily)
                {
                    var dateTime = _innerItem.Schedule.NotifyTime.Value;
                    // Example: stored 08:00 three days ago, now 10:00 today. Four one-day
                    // additions give 08:00 tomorrow, the first occurrence not in the past.
                    while (dateTime < NodaTimeHelper.Now)
                    {
                        dateTime = dateTime.Add(TimeSpan.FromDays(1));   
                    }

                    NotifyTime = dateTime;
                }
                else if (_innerItem.Schedule.RepeatType == NotificationRepeat.TimeInterval)
                {
                    var dateTime = _innerItem.Schedule.NotifyTime.Value;
                    while (dateTime < NodaTimeHelper.Now)
                    {
                        // Steps by the request's own repeat interval instead of a day, and reads
                        // NotifyRepeatInterval.Value, so a TimeInterval request is expected to
                        // carry an interval.
                        dateTime = dateTime.Add(_innerItem.Schedule.NotifyRepeatInterval.Value);   
                    }
                    
                    NotifyTime = dateTime;
                }

                // Computed from the current time only here, so the label shows the remaining time
                // as of when the row was built.
                RestOfTime = $"{LocalizedResources.Rest}: {StringManager.GetDurationString(NotifyTime - NodaTimeHelper.Now, true)}";
            }
        }
        
        public int NotificationId => _innerItem.NotificationId;
        
        public string Text => _innerItem.Description;
        
        public DateTime NotifyTime { get; }
        
        public string DateString
        {
            get
            {
                var sb = new StringBuilder();
                sb.Append(I18nHelper.Time(NotifyTime));
                
                // Compares dates only, so any time later today shows just the time, while tomorrow
                // or later also shows the day and month.
                if (NotifyTime.Date > NodaTimeHelper.Today.Date)
                {
                    sb.Append($", {I18nHelper.DayMonthShort(NotifyTime)}");
                }

                return sb.ToString();
            }
        }
        
        public string RestOfTime
        {
            get => _restOfTime;
            private set => SetProperty(ref _restOfTime, value);
        }
    }
}
