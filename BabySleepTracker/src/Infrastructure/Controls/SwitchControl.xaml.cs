/*
 * Wraps an inner switch as a tappable control whose bindable IsToggled holds its state. A tap
 * flips IsToggled, and every change of IsToggled, whether from a tap or a binding, is copied to
 * the inner switch and reported through ToggledEvent. OnColor replaces the theme-based on-colour
 * set in the constructor.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls {
	public partial class SwitchControl {
		public static readonly BindableProperty TextProperty = BindableProperty.Create(
			nameof(Text), typeof(string), typeof(SwitchControl), string.Empty, BindingMode.OneWay);

		public static readonly BindableProperty OnColorProperty = BindableProperty.Create(
			nameof(OnColor), typeof(Color), typeof(SwitchControl), Color.Accent, BindingMode.OneWay, null, OnOnColorChanged);

		/// <summary>
		/// TwoWay, so a flip caused by a tap is written back to the bound source value.
		/// </summary>
		public static readonly BindableProperty IsToggledProperty = BindableProperty.Create(
			nameof(IsToggled), typeof(bool), typeof(SwitchControl), false, BindingMode.TwoWay, null, OnIsToggledChanged);

		public SwitchControl() {
			InitializeComponent();
			// Gives the inner switch a light or dark theme colour. A later change to OnColor
			// replaces it, because OnOnColorChanged sets the switch colour directly.
			ctrlSwitch.SetAppThemeColor(Switch.OnColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
			Command = TapCommand;
		}

		public string Text {
			get => (string)GetValue(TextProperty);
			set => SetValue(TextProperty, value);
		}

		public Color OnColor {
			get => (Color)GetValue(OnColorProperty);
			set => SetValue(OnColorProperty, value);
		}

		static void OnOnColorChanged(BindableObject bindable, object oldValue, object newValue) {
			var switchControl = (SwitchControl)bindable;
			switchControl.ctrlSwitch.OnColor = (Color)newValue;
		}

		public bool IsToggled {
			get => (bool)GetValue(IsToggledProperty);
			set => SetValue(IsToggledProperty, value);
		}

		/// <summary>
		/// Runs only when the value actually differs, so setting the same value raises no
		/// ToggledEvent. The inner switch is updated before the event is raised, so handlers see
		/// both in agreement.
		/// </summary>
		static void OnIsToggledChanged(BindableObject bindable, object oldValue, object newValue) {
			var switchControl = (SwitchControl)bindable;
			switchControl.ctrlSwitch.IsToggled = (bool)newValue;
			switchControl.RaiseTogglesEvent();
		}

		/// <summary>
		/// Each read builds a new command through CommandHelper.
		/// </summary>
		ICommand TapCommand => CommandHelper.Create(OnTap);

		void OnTap() {
			// Goes through the bindable property, so OnIsToggledChanged syncs the inner switch and
			// raises the event.
			IsToggled = !IsToggled;
		}

		public event EventHandler<bool> ToggledEvent;

		void RaiseTogglesEvent() {
			ToggledEvent?.Invoke(this, IsToggled);
		}
	}
}
