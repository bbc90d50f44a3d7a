/*
 * Base for bar chart widgets: holds a bound BarViewDataModel and a bar color. GetProgress turns
 * the model into filled and remaining fractions that subclasses lay out.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.BarChart
{
    public abstract class BarWidgetBase : Border
    {
        // properties
        public static readonly BindableProperty ValueProperty = BindableProperty.Create
            (nameof(Value), typeof(BarViewDataModel), typeof(BarWidgetBase), null, BindingMode.TwoWay);

        public static readonly BindableProperty ValueColorProperty = BindableProperty.Create
            (nameof(ValueColor), typeof(Color), typeof(BarWidgetBase), null, BindingMode.TwoWay);

        // #### methods
        public BarViewDataModel? Value
        {
            get => (BarViewDataModel?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public Color ValueColor
        {
            get => (Color)GetValue(ValueColorProperty);
            set => SetValue(ValueColorProperty, value);
        }

        /// <summary>
        /// The filled fraction is Value/Max and the rest is 1 minus it, and each is clamped to no
        /// less than 0. For example, 6 of 4 gives (1.5, 0), since only the lower bound is clamped.
        /// </summary>
        protected (double valueHeight, double restHeight) GetProgress()
        {
            if (Value != null)
            {
                double restHeight;
                double valueHeight;

                // A Max of zero or less skips the division and yields an empty bar.
                if (Value.Max > 0)
                {
                    valueHeight = Value.Value / Value.Max;
                    restHeight = 1 - valueHeight;
                }
                else
                {
                    restHeight = 1;
                    valueHeight = 0;
                }

                if (restHeight < 0)
                {
                    restHeight = 0;
                }

                if (valueHeight < 0)
                {
                    valueHeight = 0;
                }


                return (valueHeight, restHeight);
            }

            // With no model the bar shows nothing filled and everything as remainder.
            return (0, 1);
        }
    }

    /// <summary>
    /// Max is the amount that fills the bar completely and Value the amount drawn against it.
    /// </summary>
    public sealed record BarViewDataModel
    (double Value, double Max);
}
