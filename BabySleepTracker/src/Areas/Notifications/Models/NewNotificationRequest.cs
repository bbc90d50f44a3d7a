/*
 * Plain mutable record holding the values for a new local notification: text, first fire time,
 * repeat type with its interval, and a silent flag.
 */
using System;
using Plugin.LocalNotification;

namespace BabySleepTracker.Areas.Notifications.Models
{
    public sealed record NewNotificationRequest
    {
        public string Description { get; set; }
        public DateTime NotifyTime { get; set; }
        public NotificationRepeat RepeatType { get; set; }
        public TimeSpan RepeatInterval { get; set; }
        public bool WithoutSound { get; set; }
    }
}
