/*
 * Fluent builder that fills a single NewNotificationRequest. Each setter writes one property and
 * returns the same builder. Build hands back that same request instance, so setter calls made
 * after Build still change it.
 */
using System;
using BabySleepTracker.Features.Notifications.Models;
using Plugin.LocalNotification.Platforms.Shared;

namespace BabySleepTracker.Features.Notifications.Infrastructure
{
    public class NotificationsBuilder
    {
        private readonly NewNotificationRequest _innerItem;

        public NotificationsBuilder Description(string description)
        {
            _innerItem.Description = description;
            return this;
        }

        public NotificationsBuilder NotifyTime(DateTime notifyTime)
        {
            _innerItem.NotifyTime = notifyTime;
            return this;
        }

        public NotificationsBuilder RepeatType(NotificationRepeat repeat)
        {
            _innerItem.RepeatType = repeat;
            return this;
        }

        public NotificationsBuilder RepeatInterval(TimeSpan repeatInterval)
        {
            _innerItem.RepeatInterval = repeatInterval;
            return this;
        }

        /// <summary>
        /// The flag is copied as is, so Sound(true) makes the notification silent.
        /// </summary>
        public NotificationsBuilder Sound(bool withoutSound)
        {
            _innerItem.WithoutSound = withoutSound;
            return this;
        }

        public NewNotificationRequest Build()
        {
            return _innerItem;
        }

        /// <summary>
        /// One request is created per builder and reused by every call.
        /// </summary>
        public NotificationsBuilder()
        {
            _innerItem = new NewNotificationRequest();
        }
    }
}
