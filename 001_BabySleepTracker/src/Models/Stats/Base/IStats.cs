using System;
using BabySleepTracker.Data.Models.Dto.Norms;
using BabySleepTracker.Models.Stats.StatsValues;

namespace BabySleepTracker.Models.Stats.Base;

public interface IStats
{
    DateTime Date { get; }

    string Text { get; }

    IStatsValueBase StatsValue { get; }
}

public interface IStatsWithNorm : IStats
{
    int CurrentAge { get; }

    SleepNormDto? Norm { get; }
}
