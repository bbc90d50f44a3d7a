/*
 * Holds one logged sleep with its notifications, places, tags and comment. End stays null while
 * the sleep runs, and both methods measure time from End or Start against the current clock.
 */
using System.Diagnostics;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Dto.Sleep;

[DebuggerDisplay("{Start} - {End} - {IsNight} - {TimeState}")]
public sealed record SleepDto : DtoWithChildBase, ISleep
{
    public List<string> Notifications
    {
        get => field;
        set => field = value;
    } = [];

    public List<string> Places
    {
        get => field;
        set => field = value;
    } = [];

    public List<string> Tags
    {
        get => field;
        set => field = value;
    } = [];
    
    public string Comment { get; set; }
    public DateTime InputDate { get; set; }
    public bool IsNight { get; set; }
    public DateTimeOffset Start { get; set; }
    public DateTimeOffset? End { get; set; }
    public TimeStateEnum TimeState { get; set; }

    /// <summary>
    /// Returns false while End is null. Otherwise it returns true only when GetDuration from End to
    /// now is at most 30 minutes, so 25 minutes passes and 31 fails.
    /// </summary>
    public bool CanContinue()
    {
        if (End == null) return false;
        var duration = End.Value.GetDuration(TimeZoneHelper.Now());
        return duration.TotalMinutes <= 30;
    }

    /// <summary>
    /// Measures from End for a finished sleep, or from Start while it runs, up to the given moment
    /// or to now when none is given.
    /// </summary>
    public TimeSpan GetDurationFromStartOrEnd(DateTimeOffset? end = null)
    {
        return (End ?? Start).GetDuration(end ?? (end = TimeZoneHelper.Now()).Value);
    }
};
