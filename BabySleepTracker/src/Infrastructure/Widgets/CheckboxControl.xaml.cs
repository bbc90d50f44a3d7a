/*
 * Tapping the control runs TapCommand, which flips IsChecked. The IsChecked change callback then
 * copies the value onto the inner checkbox and raises ToggledEvent. Setting IsChecked from code or
 * a two-way binding takes the same path, so the event fires for those changes too.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets
{
    public partial class CheckboxControl : Borders.InputBorderWithTap
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string),
                                    typeof(CheckboxControl), string.Empty, BindingMode.OneWay);

        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool),
                                    typeof(CheckboxControl), false, BindingMode.TwoWay, propertyChanged: OnIsToggledChanged);



        public CheckboxControl()
        {
            InitializeComponent();
            checkBox.SetAppThemeColor(CheckBox.ColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);

            // The inner checkbox is InputTransparent in the XAML, so taps on it also reach this
            // command.
            Command = TapCommand;
        }

        public string Text {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        public bool IsChecked {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        static void OnIsToggledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var selectable = (CheckboxControl)bindable;
            // The inner checkbox only displays the state; IsChecked on this control is the state
            // that bindings read and write.
            selectable.checkBox.IsChecked = (bool)newValue;
            selectable.RaiseTogglesEvent();
        }
        /// <summary>
        /// A new command is built on each read, but it is read only once, in the constructor.
        /// </summary>
        ICommand TapCommand => CommandHelper.Create(OnTap);
        void OnTap()
        {
            IsChecked = !IsChecked;
        }

        public event EventHandler<bool> ToggledEvent;
        void RaiseTogglesEvent()
        {
            // The handler receives the new checked state.
            ToggledEvent?.Invoke(this, IsChecked);
        }
    }
}
