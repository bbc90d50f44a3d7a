/*
 * Shows a caption and a statistic value side by side. Changes to either bindable property are
 * caught in the property-changed override and copied onto the label and value control created by
 * the markup.
 */
using BabySleepTracker.Models.Common.Stats.StatsValues;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsValueWithLabelWidget : StackLayout
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(StatsValueWithLabelWidget));
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(IStatsValue), typeof(StatsValueWithLabelWidget));

        public StatsValueWithLabelWidget()
        {
            // Creates lbl and ctrlValue, which OnPropertyChanged writes to, so it must run before
            // either property is set.
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public IStatsValue Value
        {
            get => (IStatsValue)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Text))
            {
                // A null caption becomes empty, so the label shows ":" alone, while "Naps" becomes
                // "Naps:".
                var t = Text ?? string.Empty;
                lbl.Text = $"{t}:";
            }

            if (propertyName == nameof(Value))
            {
                ctrlValue.Value = Value;
            }

            // The base call still raises PropertyChanged, so outside bindings and listeners see
            // the change.
            base.OnPropertyChanged(propertyName);
        }
    }
}
