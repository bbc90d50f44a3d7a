/*
 * Shows a tappable day header with the two-digit day of the month. Its padding, corner radius and
 * font shrink as DayCount grows, and its text and background are tinted from DayColor for each app
 * theme. The properties are plain setters, so changes show only after Build is called.
 */
using System;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Common
{
    public sealed class DiagramDayHeaderWidget : BorderWithTap
    {
        private readonly Label _lbl;

        public DiagramDayHeaderWidget()
        {
            this.Center();

            CornerRadius = 6;

            _lbl = new Label { LineBreakMode = LineBreakMode.NoWrap, FontAttributes = FontAttributes.Bold }
                .TextCenter();

            Content = _lbl;

            // These defaults match Build's first size band until Build runs.
            DayCount = 7;
        }

        public DateTime? Date { get; set; }

        public int DayCount { get; set; }

        public LightDarkModel DayColor { get; set; }

        public void Build()
        {
            _lbl.Text = Date?.ToString("dd") ?? " ";

            // There are three bands: up to 8 days, 9–10 days, and more than 10. Each step trims
            // padding by 1 and corner radius by 2, and the last two bands share the smallest font.
            if (DayCount <= 8)
            {
                this.Padding(3);
                CornerRadius = 6;

                _lbl.FontSize(FontSizes.Hint);
            }
            else if (DayCount <= 10)
            {
                this.Padding(2);
                CornerRadius = 4;

                _lbl.FontSize(FontSizes.Smallest);
            }
            else
            {
                this.Padding(1);
                CornerRadius = 2;

                _lbl.FontSize(FontSizes.Smallest);
            }

            var normalDayColorLight = DayColor?.Light ?? Colors.SecondaryTextLight;
            var normalDayColorDark = DayColor?.Dark ?? Colors.SecondaryTextDark;

            // Without DayColor the background is transparent and the text falls back to the
            // secondary text colours. The light and dark themes get different alpha arguments.
            var normalLight = DayColor?.Light.WithAlpha(24) ?? Color.Transparent;
            var normalDark = DayColor?.Dark.WithAlpha(48) ?? Color.Transparent;

            this.SetAppThemeColor(BorderWithTap.NormalColorProperty, normalLight, normalDark);
            _lbl.SetAppThemeColor(Label.TextColorProperty, normalDayColorLight, normalDayColorDark);
        }
    }
}
