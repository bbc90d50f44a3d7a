/*
 * Holds a wake gap between sleeps. Start, End and IsNight are fixed by the constructor, DbId is
 * always -1, and only InputDate and TimeState can change afterwards.
 */
using System.Diagnostics;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Dto.Sleep;

[DebuggerDisplay("{Start} - {End} - {IsNight} - {TimeState}")]
public sealed class WakeDto : IWake
{
    public WakeDto(DateTimeOffset start, DateTimeOffset end, bool isNight)
    {
        Start = start;
        End = end;
        IsNight = isNight;
    }

    public int DbId => -1;
    public DateTimeOffset Start { get; }
    public DateTimeOffset? End { get; } 
    public bool IsNight { get; }

    public DateTime InputDate { get; set; }
    public TimeStateEnum TimeState { get; set; }
};
