using BabySleepTracker.Models.Common.Stats.Helpers;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Stats
{
    /// <summary>
    /// Label showing a difference of stats values with an up or down arrow for its sign, and
    /// nothing for no difference.
    /// </summary>
    public class StatsValueWithSignLabel : Label
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value), typeof(IStatsValue), typeof(StatsValueWithSignLabel),
            propertyChanged: (b, _, n) => ((Label)b).Text = StatsValueHelper.GetStringWithSign((IStatsValue)n));

        public IStatsValue Value
        {
            get => (IStatsValue)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
    }
}
