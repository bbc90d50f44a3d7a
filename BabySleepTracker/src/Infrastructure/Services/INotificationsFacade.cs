/*
 * Creates notifications. One method takes a request and an explicit id and reports success as a
 * bool; the other two are triggered by a sleep's start or end, day or night.
 */
using System;
using System.Threading.Tasks;
using BabySleepTracker.Areas.Notifications.Models;

namespace BabySleepTracker.Infrastructure.Services;

public interface INotificationsFacade
{
    Task<bool> CreateAsync(NewNotificationRequest request, int notificationId);

    Task CreateAfterSleepStartAsync(DateTime sleepStart, bool isNight);

    Task CreateAfterSleepEndAsync(DateTime sleepEnd, bool isNight);
}
