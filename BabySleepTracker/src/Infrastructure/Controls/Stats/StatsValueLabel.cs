using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Stats
{
    /// <summary>
    /// Label showing one stats value: a duration in short units, a time of day as hours and
    /// minutes, a count as a number, and the value's placeholder when it is not active.
    /// </summary>
    public class StatsValueLabel : Label
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value), typeof(IStatsValue), typeof(StatsValueLabel),
            propertyChanged: (b, _, n) => ((StatsValueLabel)b).Text = ((StatsValueLabel)b).GetText((IStatsValue)n));

        public IStatsValue Value
        {
            get => (IStatsValue)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected virtual string GetText(IStatsValue value)
        {
            if (value is null)
            {
                return null;
            }

            if (!value.IsActive)
            {
                return value.Placeholder;
            }

            return value switch
            {
                TimeStatsValue time when time.CalculationType == StatsCalculationTypeEnum.Time => time.Value.ToString(@"hh\:mm"),
                TimeStatsValue time => StringManager.GetDurationShortString(time.Value),
                IntStatsValue count => count.Value.ToString(),
                _ => value.Placeholder
            };
        }
    }

    /// <summary>
    /// Label showing a difference between two stats values: its size with a plus or minus sign.
    /// </summary>
    public class StatsValueWithSignLabel : StatsValueLabel
    {
        protected override string GetText(IStatsValue value)
        {
            if (value is null || !value.IsActiveForCompare)
            {
                return value?.Placeholder;
            }

            return value switch
            {
                TimeStatsValue time => (time.Value < TimeSpan.Zero ? "-" : "+") + StringManager.GetDurationShortString(time.Value.Duration()),
                IntStatsValue count => (count.Value < 0 ? "-" : "+") + Math.Abs(count.Value),
                _ => value.Placeholder
            };
        }
    }

    /// <summary>
    /// The same label as used on the chart cards.
    /// </summary>
    public class StatsValueLabelForChart : StatsValueLabel
    {
    }
}
