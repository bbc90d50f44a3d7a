/*
 * Renders a horizontal strip of date badges. When the bindable Dates value is set, the handler
 * rebuilds the inner grid with one column per date. Each column holds a rounded Border whose
 * background is picked from that day's status in the in-memory cache. Inside the border is a
 * ShortReviewDatesItemCell label, which uses the same status to choose its text colors.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BabySleepTracker.Areas.Stats.ViewModels.Items;
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using XamarinForms.Core.Controls;
using XamarinForms.Core.Extensions;
using XamarinForms.Core.Helpers;
using Xamarin.Forms;
using Span = Xamarin.Forms.Span;

namespace BabySleepTracker.Areas.Stats.Cells
{
    public partial class StatsDatesCell : StackLayout
    {
        /// <summary>
        /// Defaults to null and binds one-way. OnDatesChanged runs as the property-changed
        /// callback, and that callback is where the grid gets built.
        /// </summary>
        public static readonly BindableProperty DatesProperty = BindableProperty.Create("Dates", typeof(ObservableCollection<DateTime>), typeof(StatsDatesCell), null, BindingMode.OneWay, null, OnDatesChanged);
        public StatsDatesCell()
        {
            InitializeComponent();

            // Binds Dates to the Dates member of the binding context, so the cell expects a
            // StatsDatesCellItem-shaped context.
            this.SetBinding(DatesProperty, nameof(StatsDatesCellItem.Dates));
        }

        public ObservableCollection<DateTime> Dates
        {
            get => (ObservableCollection<DateTime>)GetValue(DatesProperty);
            set => SetValue(DatesProperty, value);
        }

        /// <summary>
        /// Clears the old children and columns before building, so a new value never stacks badges
        /// on top of earlier ones. A null or empty value leaves the grid empty.
        /// </summary>
        private static void OnDatesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cell = (StatsDatesCell)bindable;
            cell.grdRoot.Children.Clear();
            cell.grdRoot.ColumnDefinitions.Clear();
            var dates = (ObservableCollection<DateTime>)newValue;
            if (dates != null && dates.Any())
            {
                for (int i = 0; i < dates.Count; i++)
                {
                    // The column is added before its border so the index i passed to
                    // Grid.SetColumn already exists.
                    cell.grdRoot.ColumnDefinitions.Add(new ColumnDefinition());
                    Border b = new Border()
                    {
                        Padding = 2,
                        CornerRadius = 4,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center
                    };

                    // When the date is missing from the cache, TryGetValue sets status to the
                    // enum's default value. The switches below then handle that value like any
                    // other.
                    InMemoryCache.DayStatuses.TryGetValue(dates[i], out DayNotes.DayStatusEnum status);
                    ShortReviewDatesItemCell label = new ShortReviewDatesItemCell(dates[i], status);


                    // Background tint follows the status. Any value outside the three named cases
                    // gets a transparent background in both light and dark themes.
                    switch (status)
                    {
                        case DayNotes.DayStatusEnum.Bad:
                            b.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.TagBadBackgroundLight, Colors.TagBadBackgroundDark);
                            break;
                        case DayNotes.DayStatusEnum.Normal:
                            b.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.TagNormalBackgroundLight, Colors.TagNormalBackgroundDark);
                            break;
                        case DayNotes.DayStatusEnum.Good:
                            b.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.TagGoodBackgroundLight, Colors.TagGoodBackgroundDark);
                            break;
                        default:
                            b.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.Transparent, Color.Transparent);
                            break;
                    }

                    b.Content = label;
                    Grid.SetColumn(b, i);
                    cell.grdRoot.Children.Add(b);
                }
            }
        }
    }

    /// <summary>
    /// A centered two-line label showing the day of the month above a short weekday name, colored
    /// by day status.
    /// </summary>
    public sealed class ShortReviewDatesItemCell : Label
    {
        public ShortReviewDatesItemCell(DateTime date, DayNotes.DayStatusEnum dayStatusEnum)
        {
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;
            HorizontalTextAlignment = TextAlignment.Center;
            Color colorLight, colorDark;
            // Text colors mirror the border tints. Unmatched statuses fall back to the secondary
            // text colors.
            switch (dayStatusEnum)
            {
                case DayNotes.DayStatusEnum.Bad:
                    colorLight = Colors.TagBadTextLight;
                    colorDark = Colors.TagBadTextDark;
                    break;
                case DayNotes.DayStatusEnum.Normal:
                    colorLight = Colors.TagNormalTextLight;
                    colorDark = Colors.TagNormalTextDark;
                    break;
                case DayNotes.DayStatusEnum.Good:
                    colorLight = Colors.TagGoodTextLight;
                    colorDark = Colors.TagGoodTextDark;
                    break;
                default:
                    colorLight = Colors.SecondaryTextLight;
                    colorDark = Colors.SecondaryTextDark;
                    break;
            }
            // "ddd" gives the abbreviated weekday for the current culture. Math.Min trims it to at
            // most two characters, so "Mon" becomes "Mo", while a shorter name is kept whole
            // rather than overrunning Substring.
            var dayName = date.ToString("ddd");
            // The first span is the two-digit day, bold (the 5th shows "05"). A line break
            // follows, then the trimmed weekday in the smallest font. Both spans share the status
            // colors.
            FormattedText = new FormattedString()
            {
                Spans =
                {
                    new Span().Text(date.ToString("dd")).Font(FontHelper.SecondaryTextFontSize, FontAttributes.Bold).TextColor(colorLight, colorDark),
                    new LineBreak(),
                    new Span().Text(dayName.Substring(0, Math.Min(2, dayName.Length))).Font(FontHelper.SmallestTextFontSize, FontAttributes.None).TextColor(colorLight, colorDark)
                }
            };
        }
    }
}
