/*
 * Selects the day or night icon and its theme-dependent tint from two bindable flags. Both are
 * recomputed whenever either flag changes, and once in the constructor.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls;

/// <summary>
/// View that colors image for day and night
/// </summary>
public sealed class DayNightImageView : TintedImage
{
	public static readonly BindableProperty IsNightProperty =
		BindableProperty.Create(
			nameof(IsNight),
			typeof(bool),
			typeof(DayNightImageView),
			false);

	public static readonly BindableProperty IsPastProperty =
		BindableProperty.Create(
			nameof(IsPast),
			typeof(bool),
			typeof(DayNightImageView),
			false);

	public DayNightImageView()
	{
		// Applies the defaults (day, not past) right away, because OnPropertyChanged does not run
		// for values that were never set.
		this.UpdateColors();
	}

	public bool IsNight
	{
		get => (bool)this.GetValue(IsNightProperty);
		set => this.SetValue(IsNightProperty, value);
	}

	public bool IsPast
	{
		get => (bool)this.GetValue(IsPastProperty);
		set => this.SetValue(IsPastProperty, value);
	}

	protected override void OnPropertyChanged(string propertyName = null)
	{
		if (propertyName == nameof(this.IsNight) || propertyName == nameof(this.IsPast))
		{
			this.UpdateColors();
		}

		base.OnPropertyChanged(propertyName);
	}

	private void UpdateColors()
	{
		// The icon always follows IsNight, even when IsPast overrides the tint.
		this.Source = this.IsNight ? Icons.NightIcon : Icons.DayIcon;

		Color lightTint;
		Color darkTint;
		// A past entry ignores IsNight for coloring and uses the secondary text colors, so both
		// day and night icons are tinted the same.
		if (!this.IsPast)
		{
			lightTint = this.IsNight ? Colors.NightLight : Colors.DayLight;
			darkTint = this.IsNight ? Colors.NightDark : Colors.DayDark;
		}
		else
		{
			lightTint = Colors.SecondaryTextLight;
			darkTint = Colors.SecondaryTextDark;
		}

		// Binds the tint to the app theme, with one color for light mode and one for dark mode.
		this.SetAppThemeColor(TintColorProperty, lightTint, darkTint);
	}
}
