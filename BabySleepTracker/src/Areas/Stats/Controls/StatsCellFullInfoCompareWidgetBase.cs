/*
 * Shows a row of labels that sit between neighbouring day columns, one stats value per gap. Build
 * creates DaysCount equal columns and DaysCount − 1 StatsValueWithSignLabel children. SetState
 * runs at construction and on each Data change and hands item i to label i. The row is hidden
 * unless Data holds exactly DaysCount − 1 items.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.StatsValues;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.Controls
{
    public abstract class StatsCellFullInfoCompareWidgetBase
        : Grid
    {
        /// <summary>
        /// Defaults to null, which keeps the row hidden until a list is bound.
        /// </summary>
        public static readonly BindableProperty DataProperty = BindableProperty.Create(
            propertyName: nameof(Data),
            returnType: typeof(IList<IStatsValueBase>),
            declaringType: typeof(StatsCellFullInfoCompareWidgetBase),
            defaultValue: default(IList<IStatsValueBase>),
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Read during the base constructor, so overrides must return a constant.
        /// </summary>
        protected abstract int DaysCount { get; }

        protected StatsCellFullInfoCompareWidgetBase()
        {
            Build();
            SetState();
        }

        public IList<IStatsValueBase> Data
        {
            get => (IList<IStatsValueBase>) GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Data))
            {
                SetState();
            }

            base.OnPropertyChanged(propertyName);
        }

        private void SetState()
        {
            // Needs one value per gap between days: a 7-day row needs 6 items, and null or any
            // other count hides it.
            if (Data?.Count == (DaysCount - 1))
            {
                IsVisible = true;

                for (var i = 0; i < Data.Count; i++)
                {
                    // Labels are the only children and were added in column order, so child i is
                    // the label for gap i.
                    if (Children.ElementAt(i) is StatsValueWithSignLabel infoLabel)
                    {
                        infoLabel.Value = Data[i];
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

            // Each label starts at column i and spans two columns, so centring it puts it on the
            // border between day i and day i+1; with 7 days, label 5 covers columns 5 and 6.
            for (var i = 0; i < (DaysCount - 1); i++)
            {
                var infoLabel = new StatsValueWithSignLabel()
                    .FontSize(FontHelper.SmallestTextFontSize)
                    .CenterHorizontal()
                    .Column(i)
                    .ColumnSpan(2);

                ThemeColorsHelper.SecondaryTextColor(infoLabel);

                Children.Add(infoLabel);
            }
        }
    }
}
