/*
 * Turns a stats value into display text, choosing the format by runtime type. Time values are
 * formatted by calculation type and integer values print as plain numbers. The overloads differ in
 * what an inactive, zero or unmatched value becomes: a dash, the value's own Placeholder, a
 * placeholder from the caller, or an empty string.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;

namespace BabySleepTracker.Models.Common.Stats.Helpers;

public static class StatsValueHelper
{
    /// <summary>
    /// Duration uses ToSumString and Time uses ToTimeString, and any other calculation type gives
    /// an empty string. Integers print as-is, including zero and negatives. Null or any other type
    /// gives "-".
    /// </summary>
    public static string GetString(IStatsValue statsValue)
    {
        return statsValue switch
        {
            TimeStatsValue timeStatsValue => timeStatsValue.CalculationType switch
            {
                StatsCalculationTypeEnum.Duration => timeStatsValue.Value.ToSumString(),
                StatsCalculationTypeEnum.Time => timeStatsValue.Value.ToTimeString(),
                _ => string.Empty
            },
            IntStatsValue intStatsValue => intStatsValue.Value.ToString(),
            _ => "-"
        };
    }

    /// <summary>
    /// An inactive value gives its placeholder, so a caller can tell it from a real value.
    /// </summary>
    public static string GetStringWithPlaceholder(IStatsValue statsValue) =>
        statsValue.IsActive ? GetString(statsValue) : statsValue.Placeholder;

    /// <summary>
    /// Resolves to the one-argument overload above, so an inactive value exports as its
    /// Placeholder.
    /// </summary>
    public static string ValueForExcel(this IStatsValue statsValue) => GetStringWithPlaceholder(statsValue);

    /// <summary>
    /// Checks neither IsActive nor Placeholder. For time values the placeholder is repeated into a
    /// clock pattern, so "-" becomes "--:--" handed to the formatter; a null or empty placeholder
    /// passes an empty string. Integers at zero or below, and other types, return the placeholder
    /// itself.
    /// </summary>
    public static string GetStringWithPlaceholder(this IStatsValue statsValue, string zeroPlaceholder)
    {
        return statsValue switch
        {
            TimeStatsValue timeStatsValue => timeStatsValue.CalculationType switch
            {
                StatsCalculationTypeEnum.Duration =>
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

    /// <summary>
    /// Gives an empty string for zero, null or other types. An integer shows its magnitude behind
    /// an arrow: 5 gives "↑5" and -3 gives "↓3". int.MinValue makes Math.Abs throw
    /// OverflowException.
    /// </summary>
    public static string GetStringWithSign(IStatsValue statsValue)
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
