// Stand-in for Plugin.LocalNotification's LocalNotificationCenter: keeps the pending requests in
// memory; the host calls TakeDue with its clock to get the ones whose time has come (repeating
// ones move on to their next time) and shows them.
namespace Plugin.LocalNotification.Platforms.Shared;

public sealed class LocalNotificationCenter
{
    private readonly object _lock = new();
    private readonly Dictionary<int, NotificationRequest> _pending = new();

    public static LocalNotificationCenter Current { get; } = new();

    public Task<bool> Show(NotificationRequest request)
    {
        lock (_lock)
            _pending[request.NotificationId] = request;
        return Task.FromResult(true);
    }

    public bool Cancel(params int[] notificationIdList)
    {
        lock (_lock)
            return notificationIdList.Count(id => _pending.Remove(id)) > 0;
    }

    public Task<IList<NotificationRequest>> GetPendingNotificationList()
    {
        lock (_lock)
            return Task.FromResult<IList<NotificationRequest>>(_pending.Values.ToList());
    }

    /// <summary>
    /// Requests due at <paramref name="now"/>: a one-off request leaves the pending list, a
    /// repeating one gets its next time after <paramref name="now"/>.
    /// </summary>
    public IReadOnlyList<NotificationRequest> TakeDue(DateTime now)
    {
        var due = new List<NotificationRequest>();
        lock (_lock)
        {
            foreach (var request in _pending.Values.ToList())
            {
                var schedule = request.Schedule;
                if (schedule.NotifyTime is not { } time || time > now)
                    continue;
                due.Add(request);
                var step = schedule.RepeatType switch
                {
                    NotificationRepeat.Daily => TimeSpan.FromDays(1),
                    NotificationRepeat.TimeInterval => schedule.NotifyRepeatInterval ?? TimeSpan.Zero,
                    _ => TimeSpan.Zero
                };
                if (step <= TimeSpan.Zero)
                {
                    _pending.Remove(request.NotificationId);
                    continue;
                }
                while (time <= now)
                    time += step;
                schedule.NotifyTime = time;
            }
        }
        return due;
    }
}
