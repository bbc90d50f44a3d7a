/*
 * Displays a date's day of month in a centered, rounded border. Padding and font size shrink as
 * DayCount grows, and background and text colors follow the app theme. Changes to Date, DayCount
 * or DayColor rerun the same update that the constructor runs once after building the label.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls;

/// <summary>
/// Widget for diagram to display date
/// </summary>
public sealed class DiagramDateHeaderWidget : Border
{
	public static readonly BindableProperty DateProperty =
		BindableProperty.Create(nameof(Date), typeof(DateTime?), typeof(DiagramDateHeaderWidget), null);

	public static readonly BindableProperty DayCountProperty =
		BindableProperty.Create(nameof(DayCount), typeof(int), typeof(DiagramDateHeaderWidget), 7);

	public static BindableProperty DayColorProperty = BindableProperty.Create(nameof(DayColor), typeof(LightDarkModel), typeof(DiagramDateHeaderWidget), default(LightDarkModel));

	/// <summary>
	/// Single label that serves as the border's content; UpdateControl sets its text and styling in
	/// place.
	/// </summary>
	private readonly Label _lbl;

	public DiagramDateHeaderWidget()
	{
		this.CenterVertical().CenterHorizontal();

		this.CornerRadius = 6;
		this._lbl = new Label { LineBreakMode = LineBreakMode.NoWrap, FontAttributes = FontAttributes.Bold }.TextCenter();
		this.Content = this._lbl;
		// Styles the widget from the defaults (no date, DayCount 7, no DayColor) before any
		// binding arrives.
		this.UpdateControl();
	}

	public DateTime? Date
	{
		get => (DateTime?)this.GetValue(DateProperty);
		set => this.SetValue(DateProperty, value);
	}

	public int DayCount
	{
		get => (int)this.GetValue(DayCountProperty);
		set => this.SetValue(DayCountProperty, value);
	}

	public LightDarkModel DayColor
	{
		get => (LightDarkModel)this.GetValue(DayColorProperty);
		set => this.SetValue(DayColorProperty, value);
	}

	protected override void OnPropertyChanged(string propertyName = null)
	{
		if (propertyName == nameof(this.DayColor) ||
			propertyName == nameof(this.Date) ||
			propertyName == nameof(this.DayCount))
		{
			this.UpdateControl();
		}

		base.OnPropertyChanged(propertyName);
	}

	private void UpdateControl()
	{
		// The "dd" format gives a two-digit day, so the 5th shows as "05"; a null Date shows a
		// single space.
		this._lbl.Text = this.Date?.ToString("dd") ?? " ";

		// DayCount 7 gives padding 3 and the secondary font size, 9 or 10 gives padding 2 and the
		// smallest font, and 14 gives padding 1 and the smallest font; zero and negative values
		// fall into the first case.
		switch (this.DayCount)
		{
			case <=8:
				{
					this.Padding(3);
					this._lbl.FontSize(FontHelper.SecondaryTextFontSize);
					break;
				}
			case <= 10:
				{
					this.Padding(2);
					this._lbl.FontSize(FontHelper.SmallestTextFontSize);
					break;
				}
			default:
				{
					this.Padding(1);
					this._lbl.FontSize(FontHelper.SmallestTextFontSize);
					break;
				}
		}

		// Without a DayColor the page colors are used; backColor is the light-theme background and
		// textColor holds the dark-theme background.
		Color backColor = this.DayColor?.Light ?? Colors.PageLight;
		Color textColor = this.DayColor?.Dark ?? Colors.PageDark;

		this.SetAppThemeColor(BackgroundColorProperty, backColor, textColor);
		// The label's color for each theme is derived from that theme's background.
		this._lbl.SetAppThemeColor(Label.TextColorProperty, ThemeColorsHelper.GetTextColorByColor(backColor), ThemeColorsHelper.GetTextColorByColor(textColor));
	}
}
