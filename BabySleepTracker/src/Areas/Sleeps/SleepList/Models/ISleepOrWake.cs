/*
 * Sleep or wake record contract: database id, start, optional end and a night flag, plus a
 * settable input date and time state.
 */
using System;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Dto.Sleep;

public interface ISleepOrWake
{
    int DbId { get; }

    DateTimeOffset Start { get; }

    DateTimeOffset? End { get; }

    bool IsNight { get; }

    DateTime InputDate { get; set; }

    TimeStateEnum TimeState { get; set; }
}
