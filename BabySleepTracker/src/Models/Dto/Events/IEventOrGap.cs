/*
 * What an event and a gap between events share, so that both can stand in one list.
 */
using System;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Dto.Events;

public interface IEventOrGap
{
    DateTimeOffset Start { get; set; }

    DateTimeOffset? End { get; set; }

    bool IsNight { get; set; }

    TimeStateEnum TimeState { get; set; }
}
