/*
 * Shows a caption label next to a stats value view, both fed through bindable properties. Each
 * property's change callback writes straight into a child element created by InitializeComponent:
 * Text goes to lbl with a colon appended, and Value is forwarded to ctrlValue.
 */
using BabySleepTracker.Models.Stats.StatsValues;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsValueWithLabelControl : StackLayout
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(StatsValueWithLabelControl),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnTextChanged);

        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value),
            typeof(IStatsValueBase),
            typeof(StatsValueWithLabelControl),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnValueChanged);


        public StatsValueWithLabelControl()
        {
            // Creates the lbl and ctrlValue children that both property-changed callbacks write
            // into.
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public IStatsValueBase Value
        {
            get => (IStatsValueBase)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctrl = (StatsValueWithLabelControl)bindable;
            // A null Text still shows a lone ":"; for example "Average" is shown as "Average:".
            ctrl.lbl.Text = (newValue?.ToString() ?? string.Empty) + ":";
        }

        private static void OnValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctrl = (StatsValueWithLabelControl)bindable;
            // A null new value is not forwarded, so ctrlValue keeps showing the previous value.
            if (newValue is IStatsValueBase value)
                ctrl.ctrlValue.Value = value;
        }
    }
}
