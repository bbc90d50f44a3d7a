/*
 * Builds a row of date cells, one equal-width column per date. Each cell is a rounded border
 * holding a label with the two-digit day and a two-letter weekday. The day's status colour is
 * looked up in NoteRepository.DayStatusesCache. When a colour is found, it tints the border
 * background and colours the text. Otherwise the cell keeps the default background and uses the
 * secondary text colours. The row is rebuilt from scratch every time Dates changes. A null or
 * empty list leaves an empty grid, and the grid stays visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Stats.Controls
{
    public class StatsDatesWidget : Grid
    {
        public static readonly BindableProperty DatesProperty =
            BindableProperty.Create(
                nameof(Dates), typeof(IReadOnlyList<DateTime>), typeof(StatsDatesWidget),
                defaultValue: null, propertyChanged: null, defaultBindingMode: BindingMode.OneWay);

        public IReadOnlyList<DateTime> Dates
        {
            get => (IReadOnlyList<DateTime>)GetValue(DatesProperty);
            set => SetValue(DatesProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Dates))
            {
                Build();
            }
            
            base.OnPropertyChanged(propertyName);
        }

        private void Build()
        {
            ColumnDefinitions.Clear();
            Children.Clear();
            
            // Dates?.Any() returns null for a null list, and the ?? false turns that into "build
            // nothing".
            if (Dates?.Any() ?? false)
            {
                for (int i = 0; i < Dates.Count; i++)
                {
                    ColumnDefinitions.Add(new ColumnDefinition());
                    DateTime dateTime = Dates[i];

                    // The key is the date part only, so any time of day on the same date finds the
                    // same status. When the key is missing, dayColor stays null and the cell is
                    // drawn without a status colour.
                    NoteRepository.DayStatusesCache.TryGetValue(dateTime.Date, out LightDarkModel? dayColor);

                    ContentView dateCell = new BabySleepTracker.Infrastructure.Controls.Border
                        {
                            CornerRadius = 4,
                        }
                        .Padding(new Thickness(2))
                        .Center()
                        .Column(i);

                    // The background tint is applied only when a status exists. A larger alpha
                    // value is passed for the dark theme than for the light one.
                    if (dayColor != null)
                    {
                        dateCell.SetAppThemeColor(
                            BackgroundColorProperty,
                            dayColor.Light.WithAlpha(24),
                            dayColor.Dark.WithAlpha(48));
                    }
                        
                    dateCell.Content = new ShortReviewDatesItemCell(dateTime, dayColor).Center();

                    Children.Add(dateCell);
                }
            }
        }
    }

    /// <summary>
    /// A label for a single day, built once from its date and optional status colours. It shows the
    /// day of the month in bold over a shorter weekday line.
    /// </summary>
    public sealed class ShortReviewDatesItemCell : Label
    {
        private readonly DateTime _date;
        private readonly LightDarkModel? _dayColor;

        public ShortReviewDatesItemCell(DateTime date, LightDarkModel? dayColor)
        {
            _date = date;
            _dayColor = dayColor;

            this.TextCenter();

            Build();
        }

        private void Build()
        {
            // With no status colour, both themes fall back to the app's secondary text colours.
            var lightTextColor = _dayColor?.Light ?? BabySleepTracker.Resources.Colors.SecondaryTextLight;
            var darkTextColor = _dayColor?.Dark ?? BabySleepTracker.Resources.Colors.SecondaryTextDark;
            
            // The day uses format "dd", so the 5th shows as "05". The weekday is the culture's
            // abbreviated name cut to its first two characters.
            FormattedText = new FormattedString
            {
                Spans =
                {
                    SpanFactory.Default(
                        _date.ToString("dd"),
                        FontSizes.Hint,
                        FontAttributes.Bold,
                        lightTextColor,
                        darkTextColor),
                    new LineBreak(1),
                    SpanFactory.Default(
                        new string(_date.ToString("ddd").Take(2).ToArray()),
                        FontSizes.Smallest,
                        FontAttributes.None,
                        lightTextColor,
                        darkTextColor)
                }
            };
        }
    }
}
