/*
 * Renders a sleep norm's range as label text whenever the bound Values property changes.
 * OnPropertyChanged rebuilds FormattedText from scratch: an optional header span, then one bold
 * span holding either "min - max" or a single value when both ends have equal inner values.
 */
using BabySleepTracker.Models.Common.Stats;
using BabySleepTracker.Models.Common.Stats.Base;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Norms.NormsList.Controls
{
    public partial class NormListRowControl : Label
    {
        /// <summary>
        /// Two-way bindable store; SetValue raises OnPropertyChanged with the name "Values", which
        /// starts the rebuild below.
        /// </summary>
        public static readonly BindableProperty ValuesProperty =
            BindableProperty.Create(nameof(Values), typeof(SleepNormRowModel), typeof(NormListRowControl),
                default(SleepNormRowModel), BindingMode.TwoWay);

        /// <summary>
        /// Plain property, not bindable, and read only while Values changes, so it must be set
        /// before Values for it to take effect.
        /// </summary>
        public bool WithPrefix { get; set; } = true;

        public NormListRowControl()
        {
            InitializeComponent();
        }

        public SleepNormRowModel Values
        {
            get => (SleepNormRowModel)GetValue(ValuesProperty);
            set => SetValue(ValuesProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Values))
            {
                // A new string each time, so setting Values to null clears the label to empty
                // text.
                var formattedText = new FormattedString();
                if (Values != null)
                {
                    if (WithPrefix)
                    {
                        formattedText.Spans.Add(Infrastructure.Factories.SpanFactory.Default(text: $"{Values.Header}: ", FontSize));
                    }

                    var maxValue = string.Empty;
                    if (Values.MinValue is IntSleepStatsBase intMinValue)
                    {
                        // MaxValue is cast to the same kind as MinValue, so both ends must share a
                        // stats kind or the cast throws.
                        var intMaxValue = (IntSleepStatsBase)Values.MaxValue;

                        // Equal inner values, e.g. both 3, give one formatted value rather than a
                        // "3 - 3" range.
                        maxValue = intMinValue.InnerValue != intMaxValue.InnerValue
                            ? $"{Models.Common.Stats.Helpers.StatsValueHelper.GetString(intMinValue.StatsValue)} - {Models.Common.Stats.Helpers.StatsValueHelper.GetString(intMaxValue.StatsValue)}"
                            : Models.Common.Stats.Helpers.StatsValueHelper.GetString(intMinValue.StatsValue);
                    }
                    else if (Values.MinValue is TimeSpanStatsBase timeSpanMinValue)
                    {
                        var timeSpanMaxValue = (TimeSpanStatsBase)Values.MaxValue;

                        maxValue = timeSpanMinValue.InnerValue != timeSpanMaxValue.InnerValue
                            ? $"{Models.Common.Stats.Helpers.StatsValueHelper.GetString(timeSpanMinValue.StatsValue)} - {Models.Common.Stats.Helpers.StatsValueHelper.GetString(timeSpanMaxValue.StatsValue)}"
                            : Models.Common.Stats.Helpers.StatsValueHelper.GetString(timeSpanMinValue.StatsValue);
                    }

                    // If MinValue is neither kind, maxValue stays empty and an empty bold span is
                    // still added.
                    formattedText.Spans.Add(Infrastructure.Factories.SpanFactory.Default(text: $"{maxValue}", FontSize, FontAttributes.Bold));
                }

                FormattedText = formattedText;
            }

            // Runs after the rebuild so base notifications still fire for every property,
            // including Values.
            base.OnPropertyChanged(propertyName);
        }
    }
}
