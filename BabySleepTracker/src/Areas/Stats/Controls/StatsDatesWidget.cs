/*
 * Renders a header row of day cells, showing each date's day number and a two-letter weekday,
 * coloured by that day's status. The base builds one rounded Border per day, each holding a
 * ShortReviewDatesItemCell. On every change of Dates, it looks up each date in
 * InMemoryCache.DayStatuses and applies the result to both the border background and the cell's
 * text colours. Subclasses only fix the number of columns, from 7 to 14.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Border = BabySleepTracker.Infrastructure.Controls.Border;
using Color = Xamarin.Forms.Color;
using LayoutOptions = Xamarin.Forms.LayoutOptions;
using Thickness = Xamarin.Forms.Thickness;

namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsDates7Widget : StatsDatesWidgetBase
    {
        protected override int DaysCount => 7;
    }

    public sealed class StatsDates8Widget : StatsDatesWidgetBase
    {
        protected override int DaysCount => 8;
    }

    public sealed class StatsDates9Widget : StatsDatesWidgetBase
    {
        protected override int DaysCount => 9;
    }

    public sealed class StatsDates10Widget : StatsDatesWidgetBase
    {
        protected override int DaysCount => 10;
    }

    public sealed class StatsDates11Widget : StatsDatesWidgetBase
    {
        protected override int DaysCount => 11;
    }

    public sealed class StatsDates12Widget : StatsDatesWidgetBase
    {
        protected override int DaysCount => 12;
    }

    public sealed class StatsDates13Widget : StatsDatesWidgetBase
    {
        protected override int DaysCount => 13;
    }

    public sealed class StatsDates14Widget : StatsDatesWidgetBase
    {
        protected override int DaysCount => 14;
    }

    public abstract class StatsDatesWidgetBase : Grid
    {
        /// <summary>
        /// This is used by Build inside the base constructor, so overrides must be constants that
        /// need no subclass state.
        /// </summary>
        protected abstract int DaysCount { get; }

        protected StatsDatesWidgetBase()
        {
            Build();
            SetState();
        }

        public IReadOnlyList<DateTime> Dates
        {
            get => (IReadOnlyList<DateTime>)GetValue(DatesProperty);
            set => SetValue(DatesProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Dates))
                SetState();

            base.OnPropertyChanged(propertyName);
        }

        private void Build()
        {
            for (var i = 0; i < DaysCount; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition());
            }

            for (var i = 0; i < DaysCount; i++)
            {
                Border border = new Border()
                    .Padding(new Thickness(2))
                    .Center()
                    .Column(i);
                border.CornerRadius = 4;

                border.Content = new ShortReviewDatesItemCell();

                Children.Add(border);
            }
        }

        private void SetState()
        {
            if (Dates?.Any() == true)
            {
                // Dates must hold at most DaysCount entries, because each index is looked up among
                // the borders built earlier. A null or empty list leaves the cells as they were
                // instead of hiding the row.
                for (var i = 0; i < Dates.Count; i++)
                {
                    //  Тут надо пересчитывать, т.к. статусы могли обновиться.
                    if (Children.ElementAt(i) is Border border)
                    {
                        LightDarkModel dayColor = null;
                        // The lookup uses the exact DateTime as the key, so a date carrying a time
                        // of day will not match a key stored at midnight. A date with no entry
                        // keeps dayColor null, which falls back to transparent and secondary text
                        // colours.
                        if (InMemoryCache.DayStatuses.ContainsKey(Dates[i]))
                            dayColor = InMemoryCache.DayStatuses[Dates[i]];

                        SetBackgroundColor(dayColor, border);

                        if (border.Content is ShortReviewDatesItemCell cell)
                        {
                            // Setting Date and then DayColor rebuilds the label text twice, and
                            // only the second rebuild has both new values. The final result is
                            // therefore correct only because both are always assigned together
                            // here.
                            cell.Date = Dates[i];
                            cell.DayColor = dayColor;
                        }
                    }
                }
            }
        }

        private static void SetBackgroundColor(LightDarkModel dayColor, BindableObject ctrl)
        {
            // Both themes get a value from the one model. A status colour supplies its Light and
            // Dark variants, which SetAppThemeColor switches between as the app theme changes.
            if (dayColor != null)
            {
                ctrl.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                    dayColor.Light, dayColor.Dark);
            }
            else
            {
                // The reset to transparent is needed because borders are reused. Without it, a
                // date with no status would keep the background of whatever date previously
                // occupied that column.
                ctrl.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                    Color.Transparent, Color.Transparent);
            }
        }

        public static readonly BindableProperty DatesProperty =
            BindableProperty.Create(nameof(Dates), typeof(IReadOnlyList<DateTime>), typeof(StatsDatesWidgetBase));
    }

    public sealed class ShortReviewDatesItemCell : Label
    {
        public ShortReviewDatesItemCell()
        {
            this.Center().TextCenterHorizontal();
        }

        public DateTime Date
        {
            get => (DateTime)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        public LightDarkModel DayColor
        {
            get => (LightDarkModel)GetValue(DayStatusProperty);
            set => SetValue(DayStatusProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Either property change rebuilds the whole FormattedString, so text and colours
            // always come from the current pair of values.
            if (propertyName == nameof(Date) || propertyName == nameof(DayColor))
            {
                // With a status, the text colour is derived from that status's background colour
                // for each theme, so the digits stay readable on it. Without one, the secondary
                // text colours are used on the transparent background.
                var textColorDay = DayColor != null
                    ? DayColor.Light.GetTextColorByColor()
                    : BabySleepTracker.Resources.Colors.SecondaryTextLight;
                var textColorNight = DayColor != null
                    ? DayColor.Dark.GetTextColorByColor()
                    : BabySleepTracker.Resources.Colors.SecondaryTextDark;
                FormattedString formattedText = new FormattedString();
                // "dd" gives a zero-padded day number, so the 5th shows as "05", in bold above the
                // weekday.
                formattedText.Spans.Add(
                    new Span().Text(Date.ToString("dd"))
                        .Font(FontHelper.SecondaryTextFontSize, FontAttributes.Bold)
                        .TextColor(textColorDay, textColorNight));
                formattedText.Spans.Add(new LineBreak());
                // This cuts the culture's abbreviated weekday to at most two characters, so "Mon"
                // becomes "Mo". Math.Min keeps Substring in range for abbreviations shorter than
                // two characters.
                formattedText.Spans.Add(
                    new Span().Text(Date.ToString("ddd").Substring(0, Math.Min(2, Date.ToString("ddd").Length)))
                        .Font(FontHelper.SmallestTextFontSize, FontAttributes.None)
                        .TextColor(textColorDay, textColorNight));

                FormattedText = formattedText;
            }

            base.OnPropertyChanged(propertyName);
        }

        public static readonly BindableProperty DateProperty =
            BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(ShortReviewDatesItemCell));

        /// <summary>
        /// The bindable property is registered under the name DayColor. OnPropertyChanged therefore
        /// reports that name, which is the one the rebuild above checks for.
        /// </summary>
        public static readonly BindableProperty DayStatusProperty =
            BindableProperty.Create(nameof(DayColor), typeof(LightDarkModel), typeof(ShortReviewDatesItemCell));
    }
}
