/*
 * Wraps one NewNotificationRequest from the local-notification plugin in chained setters. Each
 * setter writes one property and returns the same builder, so a whole request can be built in a
 * single expression ending with Build.
 */
using BabySleepTracker.Areas.Notifications.Models;
using Plugin.LocalNotification;
using System;

namespace BabySleepTracker.Infrastructure.Services
{
    /// <summary>
    /// The builder-pattern (fluent interface) wrapper for <see cref="NewNotificationRequest"/>.
    /// Usage example is below:
    /// <code>
    ///
    /// ServiceCollection.GetInstance&lt;NotificationService&gt;().ScheduleNotification(new NotificationsBuilder()
    ///     .Description($"Description")
    ///     .NotifyTime(DateTime.Now)
    ///     .Sound(false)
    ///     .RepeatInterval(TimeSpan.FromDays(7))
    ///     .Build());
    ///
    /// </code>
    /// </summary>
    public class NotificationsBuilder
    {
        /// <summary>
        /// Created once in the constructor and shared by every setter. Build returns this same
        /// instance, so repeated Build calls give the same object, and setters called after Build
        /// still change a request that was already returned.
        /// </summary>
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

        /// <summary>
        /// RepeatType and RepeatInterval are stored independently; the builder does not check that
        /// they agree.
        /// </summary>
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
        /// The argument goes straight into WithoutSound, so passing true makes the notification
        /// silent.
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

        public NotificationsBuilder()
        {
            _innerItem = new NewNotificationRequest();
        }
    }
}
