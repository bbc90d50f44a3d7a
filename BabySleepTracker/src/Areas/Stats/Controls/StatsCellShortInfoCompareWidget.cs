/*
 * Draws a row of rotated value labels that sit between adjacent day columns, one per pair of
 * neighbouring days. Each subclass only fixes DaysCount. The base constructor builds the layout
 * from it and then runs SetState. SetState shows the row and fills the labels only when Data holds
 * exactly DaysCount - 1 values. The children are matched to values purely by their position.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.StatsValues;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using LayoutOptions = Xamarin.Forms.LayoutOptions;
using Thickness = Xamarin.Forms.Thickness;

namespace BabySleepTracker.Areas.Stats.Controls
{
    public class StatsCellShortInfo10CompareWidget : StatsCellShortInfoCompareWidgetBase
    {
        protected override int DaysCount => 10;
    }

    public class StatsCellShortInfo11CompareWidget : StatsCellShortInfoCompareWidgetBase
    {
        protected override int DaysCount => 11;
    }

    public class StatsCellShortInfo12CompareWidget : StatsCellShortInfoCompareWidgetBase
    {
        protected override int DaysCount => 12;
    }

    public class StatsCellShortInfo13CompareWidget : StatsCellShortInfoCompareWidgetBase
    {
        protected override int DaysCount => 13;
    }

    public class StatsCellShortInfo14CompareWidget : StatsCellShortInfoCompareWidgetBase
    {
        protected override int DaysCount => 14;
    }

    public abstract class StatsCellShortInfoCompareWidgetBase : Grid
    {
        /// <summary>
        /// This is read from the base constructor before the derived constructor runs, so overrides
        /// must return a constant and not depend on subclass fields.
        /// </summary>
        protected abstract int DaysCount { get; }

        protected StatsCellShortInfoCompareWidgetBase()
        {
            // Build must come first, because SetState addresses the labels by child index and they
            // do not exist before Build adds them.
            Build();
            SetState();
        }

        public IList<IStatsValueBase> Data
        {
            get => (IList<IStatsValueBase>)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Data))
                SetState();

            base.OnPropertyChanged(propertyName);
        }

        private void SetState()
        {
            var count = Data?.Count;

            // Comparisons fall between days, so N days give N - 1 values. For example, the 10-day
            // widget needs exactly 9 values, and a null or differently sized list hides it.
            if (count == DaysCount - 1)
            {
                IsVisible = true;

                for (var i = 0; i < Data.Count; i++)
                {
                    // Child i is the i-th ContentView added by Build. Any child of another shape
                    // is skipped silently rather than throwing.
                    if (Children.ElementAt(i) is ContentView grid
                        && grid.Content is StatsValueWithSignLabel label)
                    {
                        label.Value = Data[i];
                    }
                }
            }
            else
            {
                IsVisible = false;
            }
        }

        private void Build()
        {
            for (var i = 0; i < DaysCount; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition());
            }

            // Each cell spans columns i and i+1, which centres its label on the boundary between
            // two days. With 10 columns, cell 8 covers columns 8 and 9.
            for (var i = 0; i < DaysCount - 1; i++)
            {
                // The negative padding lets the rotated label reach past the cell's bounds. The
                // label is laid out before rotation, so its width would otherwise be clipped to
                // the two columns.
                ContentView grid = new ContentView
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 80,
                    Padding = new Thickness(-20)
                }.Column(i).ColumnSpan(2);

                StatsValueWithSignLabel statsLabel = new StatsValueWithSignLabel()
                    .FontSize(FontHelper.SmallestTextFontSize)
                    .CenterExpand();
                // A rotation of -90 turns the text to read bottom-to-top, which fits a value into
                // a narrow column.
                statsLabel.Rotation = -90;
                statsLabel.SecondaryTextColor();

                grid.Content = statsLabel;

                Children.Add(grid);
            }
        }

        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(nameof(Data), typeof(IList<IStatsValueBase>), typeof(StatsCellFullInfoCompareWidgetBase));
    }
}
