/*
 * Wraps an inner switch in a labelled settings row whose IsToggled bindable property drives
 * everything. A tap runs the command set up in the constructor, which flips IsToggled. The change
 * handler then copies the new value to the inner switch and raises ToggledEvent.
 */
using BabySleepTracker.Infrastructure.Helpers;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingsSwitchControl
	{
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(SettingsSwitchControl), defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// The change handler runs only when OnColor is set to a new value, so the inner switch
        /// keeps its light and dark theme colours until a caller sets OnColor.
        /// </summary>
        public static readonly BindableProperty OnColorProperty = BindableProperty.Create(nameof(OnColor), typeof(Color), typeof(SettingsSwitchControl),
            defaultValue: Color.Accent, defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnOnColorChanged);

        /// <summary>
        /// TwoWay lets a flip made by a tap flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(SettingsSwitchControl), defaultValue: false, defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsToggledChanged);

        public SettingsSwitchControl()
		{
			InitializeComponent();

			ctrlSwitch.SetAppThemeColor(Switch.OnColorProperty, BabySleepTracker.Resources.Colors.PrimaryLight, BabySleepTracker.Resources.Colors.PrimaryDark);

            // Assigned after InitializeComponent so that taps reach OnTap.
            Command = TapCommand;
		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
        public Color OnColor
        {
            get { return (Color)GetValue(OnColorProperty); }
            set { SetValue(OnColorProperty, value); }
        }
        private static void OnOnColorChanged(BindableObject bindable, object oldValue, object newValue) => ((SettingsSwitchControl)bindable).ctrlSwitch.OnColor = (Color)newValue;
        
        public bool IsToggled
        {
            get { return (bool)GetValue(IsToggledProperty); }
            set { SetValue(IsToggledProperty, value); }
        }
        /// <summary>
        /// Runs only on a real change, so setting the same value raises no ToggledEvent.
        /// </summary>
        private static void OnIsToggledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctrl = (SettingsSwitchControl)bindable;
            ctrl.ctrlSwitch.IsToggled = (bool)newValue;
            ctrl.RaiseTogglesEvent();
        }

        private ICommand TapCommand => CommandHelper.Create(OnTap);
        /// <summary>
        /// Flipping false to true fires OnIsToggledChanged, which raises ToggledEvent with true.
        /// </summary>
        private void OnTap() => IsToggled = !IsToggled;
        public event EventHandler<bool> ToggledEvent;
        private void RaiseTogglesEvent() => ToggledEvent?.Invoke(this, IsToggled);
    }
}
