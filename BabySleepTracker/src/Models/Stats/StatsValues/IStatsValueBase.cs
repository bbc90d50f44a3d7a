/*
 * Base contract for a statistics value: a settable index, a date, a norm status, a calculation
 * type and an active flag.
 */
using System;
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Models.Common.Stats.StatsValues;

public interface IStatsValueBase
{
    int Index { get; set; }

    DateTime Date { get; }

    NormStatusEnum NormStatus { get; }

    StatsCalculationTypeEnum CalculationType { get; }

    bool IsActive { get; }
}
