/*
 * Statistics contracts: IStats gives a date, text and a value; IStatsWithNorm adds the current age
 * and an optional sleep norm.
 */
using System;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Models.Common.Stats.StatsValues;

namespace BabySleepTracker.Models.Common.Stats.Base;

public interface IStats
{
    DateTime Date { get; }

    string Text { get; }

    IStatsValue StatsValue { get; }
}

public interface IStatsWithNorm : IStats
{
    int CurrentAge { get; }

    SleepNormDto? Norm { get; }
}
