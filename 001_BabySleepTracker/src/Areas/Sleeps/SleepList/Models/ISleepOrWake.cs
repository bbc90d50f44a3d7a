using System;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Models;

public interface ISleepOrWake
{
    DateTime Start { get; }

    DateTime? End { get; }

    bool IsNight { get; }

    TimeSpan Duration { get; }

    TimeStateEnum TimeState { get; set; }
}
