/*
 * Bindable base for a bar that holds a BarViewDataModel and a fill color; GetProgress turns the
 * model into filled and remaining fractions for subclasses to lay out.
 */
using BabySleepTracker.Infrastructure.Controls.BarChart;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.BarChart
{
    public abstract class BarWidgetBase : Border
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create
        (
            nameof(Value),
            typeof(BarViewDataModel),
            typeof(BarWidgetBase),
            null,
            BindingMode.OneWay
        );

        public static readonly BindableProperty ValueColorProperty = BindableProperty.Create
        (
            nameof(ValueColor),
            typeof(Color),
            typeof(BarWidgetBase),
            null,
            BindingMode.OneWay
        );

        public BarViewDataModel Value
        {
            get => (BarViewDataModel)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public Color ValueColor
        {
            get => (Color)GetValue(ValueColorProperty);
            set => SetValue(ValueColorProperty, value);
        }

        /// <summary>
        /// Returns (filled, remaining), and with no model the bar is empty, (0, 1).
        /// </summary>
        protected (double, double) GetProgress()
        {
            if (Value != null)
            {
                double second, first;

                // A Max of zero or below would divide by zero or flip signs, so it gives an empty
                // bar instead.
                if (Value.Max > 0.0)
                {
                    first = Value.Value / Value.Max;
                    second = 1.0 - first;
                }
                else
                {
                    second = 1.0;
                    first = 0.0;
                }

                // Value 5 with Max 4 gives 1.25 and -0.25, so remaining drops to 0 while filled
                // stays above 1; a negative Value gives filled 0 and remaining above 1.
                if (second < 0.0) second = 0.0;
                if (first < 0.0) first = 0.0;

                return (first, second);
            }

            return (0.0, 1.0);
        }
    }
}
