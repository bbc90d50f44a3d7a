/*
 * Wraps an inner checkbox in a tappable border, keeping its state in the bindable IsChecked
 * property. A tap runs the command set in the constructor, which flips IsChecked; the
 * property-changed callback then copies the value to the inner checkBox and raises ToggledEvent. A
 * bound change to IsChecked follows the same path, so the event fires for taps and bindings alike.
 */
using System.Windows.Input;

using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckboxControl : Borders.InputBorderWithTap
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(CheckboxControl),
            string.Empty,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Binds two-way by default so a tap's flip flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(
            nameof(IsChecked),
            typeof(bool),
            typeof(CheckboxControl),
            false,
            BindingMode.TwoWay,
            propertyChanged: OnIsToggledChanged);

        public CheckboxControl()
        {
            InitializeComponent();

            checkBox.SetAppThemeColor(
                Xamarin.Forms.CheckBox.ColorProperty,
                Colors.PrimaryLight,
                Colors.PrimaryDark);

            // Hands the inherited Command the toggle action, so invoking it flips IsChecked.
            Command = TapCommand;
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        private static void OnIsToggledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CheckboxControl)bindable;
            var toggled = (bool)newValue;
            var checkbox = control.checkBox;
            // The inner checkbox only mirrors the bindable value and is written only here.
            checkbox.IsChecked = toggled;
            control.RaiseTogglesEvent();
        }

        private ICommand TapCommand => CommandHelper.Create(OnTap);

        private void OnTap()
        {
            IsChecked = !IsChecked;
        }

        public event System.EventHandler<bool> ToggledEvent;

        private void RaiseTogglesEvent()
        {
            // Runs after the new value is stored, so handlers receive the updated state.
            ToggledEvent?.Invoke(this, IsChecked);
        }
    }
}
