/*
 * Carries the scheduling parameters for one local notification: its time, text, repeat type and
 * interval, and whether to play sound.
 */
using System;
using Plugin.LocalNotification.Platforms.Shared;

namespace BabySleepTracker.Features.Notifications.Models;

public sealed record NewNotificationRequest
{
    public string? Description { get; set; }

    public DateTime NotifyTime { get; set; }

    public NotificationRepeat RepeatType { get; set; }

    public TimeSpan RepeatInterval { get; set; }

    public bool WithoutSound { get; set; }
}
