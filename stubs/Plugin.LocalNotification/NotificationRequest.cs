// Stand-in for Plugin.LocalNotification's request types: what a scheduled notification carries.
using Plugin.LocalNotification.Platforms.Shared.AndroidOption;

namespace Plugin.LocalNotification.Platforms.Shared;

/// <summary>
/// Weekly is not defined in this stub, unlike Plugin.LocalNotification's NotificationRepeat, which
/// also has a weekly repeat.
/// </summary>
public enum NotificationRepeat
{
    No,
    Daily,
    TimeInterval
}

public enum NotificationCategoryType
{
    None,
    Reminder
}

public sealed class NotificationRequestSchedule
{
    public DateTime? NotifyTime { get; set; }

    public NotificationRepeat RepeatType { get; set; } = NotificationRepeat.No;

    public TimeSpan? NotifyRepeatInterval { get; set; }
}

public sealed class NotificationRequest
{
    public int NotificationId { get; set; }

    public string Title { get; set; }

    public string Description { get; set; }

    public NotificationCategoryType CategoryType { get; set; }

    public bool Silent { get; set; }

    public NotificationRequestSchedule Schedule { get; set; } = new();

    public AndroidOptions Android { get; set; } = new();
}
