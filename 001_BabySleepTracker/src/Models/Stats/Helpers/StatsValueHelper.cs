using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.StatsValues;

namespace BabySleepTracker.Models.Stats.Helpers;

public static class StatsValueHelper
{
    public static string GetString(IStatsValueBase statsValue)
    {
        return statsValue switch
        {
            TimeStatsValue timeStatsValue => timeStatsValue.CalculationType switch
            {
                StatsCalculationTypeEnum.Sum => timeStatsValue.Value.ToSumString(),
                StatsCalculationTypeEnum.Time => timeStatsValue.Value.ToTimeString(),
                _ => string.Empty
            },
            IntStatsValue intStatsValue => intStatsValue.Value.ToString(),
            _ => "-"
        };
    }

    public static string GetStringWithPlaceholder(IStatsValueBase statsValue, string zeroPlaceholder)
    {
        return statsValue switch
        {
            TimeStatsValue timeStatsValue => timeStatsValue.CalculationType switch
            {
                StatsCalculationTypeEnum.Sum =>
                    timeStatsValue.Value.ToSumString(
                        !string.IsNullOrEmpty(zeroPlaceholder)
                            ? zeroPlaceholder + zeroPlaceholder + ":" + zeroPlaceholder + zeroPlaceholder
                            : string.Empty),
                StatsCalculationTypeEnum.Time =>
                    timeStatsValue.Value.ToTimeString(
                        !string.IsNullOrEmpty(zeroPlaceholder)
                            ? zeroPlaceholder + zeroPlaceholder + ":" + zeroPlaceholder + zeroPlaceholder
                            : string.Empty),
                _ => string.Empty
            },
            IntStatsValue intStatsValue => intStatsValue.Value > 0 ? intStatsValue.Value.ToString() : zeroPlaceholder,
            _ => zeroPlaceholder
        };
    }

    public static string GetStringWithSign(IStatsValueBase statsValue)
    {
        var result = string.Empty;

        switch (statsValue)
        {
            case TimeStatsValue timeStatsValue:
            {
                if (timeStatsValue.Value.IsGreatThanZero())
                {
                    result = "↑" + timeStatsValue.Value.ToSumString();
                }
                else if (timeStatsValue.Value.IsLessThanZero())
                {
                    result = "↓" + timeStatsValue.Value.ToSumString();
                }

                break;
            }
            case IntStatsValue intStatsValue:
            {
                if (intStatsValue.Value > 0)
                {
                    result = $"↑{intStatsValue.Value}";
                }
                else if (intStatsValue.Value < 0)
                {
                    result = $"↓{Math.Abs(intStatsValue.Value)}";
                }

                break;
            }
        }

        return result;
    }
}
