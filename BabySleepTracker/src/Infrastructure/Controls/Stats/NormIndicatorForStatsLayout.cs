/*
 * Shows a bordered indicator whose background and border colors reflect NormStatus, with separate
 * light and dark theme colors. Build picks the colors and runs in the constructor and again
 * whenever NormStatus changes.
 */
using Xamarin.Forms;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Controls.Stats
{
	public class NormIndicatorForStatsLayout : Border
	{
		/// <summary>
		/// Defaults to None, so a new control shows the neutral input colors until a value is
		/// bound.
		/// </summary>
		public static readonly BindableProperty NormStatusProperty = BindableProperty.Create(
			nameof(NormStatus),
			typeof(NormStatusEnum),
			typeof(NormIndicatorForStatsLayout),
			NormStatusEnum.None,
			BindingMode.OneWay);

		public NormIndicatorForStatsLayout()
		{
			Build();
		}

		public NormStatusEnum NormStatus
		{
			get { return (NormStatusEnum)GetValue(NormStatusProperty); }
			set { SetValue(NormStatusProperty, value); }
		}

		/// <summary>
		/// Colors are rebuilt before the base call, so they are already applied when listeners see
		/// the change.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName = null)
		{
			if (propertyName == nameof(NormStatus))
				Build();

			base.OnPropertyChanged(propertyName);
		}

		private void Build()
		{
			(Color mainColor, Color darkColor) containerColors;
			(Color mainColor, Color darkColor) borderColors;

			// Any value other than Great, Equal or Less, including None, reaches the final branch
			// and gets no visible border.
			if (NormStatus == NormStatusEnum.Great)
			{
				containerColors = (Colors.DiagramNormalContainer, Colors.DiagramNormalContainerDark);
				// The dark border color is transparent, so the bar-colored outline shows only in
				// the light theme.
				borderColors = (Colors.DiagramNormalBar, Color.Transparent);
			}
			else if (NormStatus == NormStatusEnum.Equal)
			{
				containerColors = (Colors.DiagramGoodContainer, Colors.DiagramGoodContainerDark);
				borderColors = (Colors.DiagramGoodBar, Color.Transparent);
			}
			else if (NormStatus == NormStatusEnum.Less)
			{
				containerColors = (Colors.DiagramBadContainer, Colors.DiagramBadContainerDark);
				borderColors = (Colors.DiagramBadBar, Color.Transparent);
			}
			else
			{
				containerColors = (Colors.InputLight, Colors.InputDark);
				borderColors = (Color.Transparent, Color.Transparent);
			}

			this.SetAppThemeColor(BackgroundColorProperty, containerColors.mainColor, containerColors.darkColor);
			this.SetAppThemeColor(BorderColorProperty, borderColors.mainColor, borderColors.darkColor);
		}
	}
}
