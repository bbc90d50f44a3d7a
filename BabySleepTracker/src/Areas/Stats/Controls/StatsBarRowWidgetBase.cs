/*
 * Draws a row of bar charts, one per day, from a list of stats values whose length is fixed by
 * each subclass through DaysCount. Build lays out one BarChartView per column once in the
 * constructor. SetState runs at construction and again on every Data change, turning each value
 * into a BarChartModel and pushing it to the chart in the same column. The row stays hidden unless
 * Data holds exactly DaysCount items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Helpers;
using BabySleepTracker.Models.Stats.StatsValues;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.Controls
{
    public abstract class StatsBarRowWidgetBase
        : Grid
    {
        /// <summary>
        /// Bound list of per-day values; it defaults to null, which leaves the row hidden, and
        /// flows one way from source to control.
        /// </summary>
        public static readonly BindableProperty DataProperty = BindableProperty.Create(
            propertyName: nameof(Data),
            returnType: typeof(IReadOnlyList<IStatsValueBase>),
            declaringType: typeof(StatsBarRowWidgetBase),
            defaultValue: default(IReadOnlyList<IStatsValueBase>),
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Sets the number of columns and charts; Build reads it during the base constructor, so
        /// overrides must return a constant and not depend on subclass fields.
        /// </summary>
        protected abstract int DaysCount { get; }

        protected StatsBarRowWidgetBase()
        {
            // Build must come first because SetState looks up charts by index in Children; Data is
            // still null here, so the first SetState hides the row.
            Build();
            SetState();
        }

        public IReadOnlyList<IStatsValueBase> Data
        {
            get => (IReadOnlyList<IStatsValueBase>) GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Re-renders on every Data change, before base raises PropertyChanged, so listeners
            // already see the updated charts.
            if (propertyName == nameof(Data))
            {
                SetState();
            }

            base.OnPropertyChanged(propertyName);
        }

        private void SetState()
        {
            // A null list or any other count, such as 6 items for a 7-day row, falls to the else
            // branch and hides the row.
            if (Data?.Count == DaysCount)
            {
                IsVisible = true;
                // Max starts at 0, so it never goes negative and stays 0 when every value is 0.
                var max = 0d;
                var list = new List<BarChartModel>(Data.Count);

                foreach (var item in Data)
                {
                    // Time values are measured in minutes, int values are used as they are, and
                    // any other kind counts as 0; a 1 h 30 min sleep gives 90.
                    double value = item switch
                    {
                        TimeStatsValue timeValue => timeValue.Value.TotalMinutes,
                        IntStatsValue intValue => intValue.Value,
                        _ => 0,
                    };

                    max = Math.Max(value, max);

                    // A day with no cached status leaves status at its default value instead of
                    // failing.
                    InMemoryCache.DayStatuses.TryGetValue(item.Date.Date, out var status);

                    list.Add(new BarChartModel()
                    {
                        DayColor = status,
                        Value = value,
                        ValueString = StatsValueHelper.GetStringWithPlaceholder(item, string.Empty),
                        NormStatus = item.NormStatus,
                        ColumnsCount = Data.Count
                    });
                }

                // A second pass is needed because Max is known only after every item is seen:
                // values 30, 90 and 0 give every bar Max 90. IsActive comes out the same for all
                // bars, true if any day is above 0.
                foreach (var barChartModel in list)
                {
                    barChartModel.Max = max;
                    barChartModel.IsActive = list.Any(x => x.Value > 0);
                }

                // Child i is the chart Build placed in column i, and the count check above makes
                // list and Children the same length.
                for (var i = 0; i < list.Count; i++)
                {
                    if (Children.ElementAt(i) is BarChartView chartView)
                    {
                        chartView.SetAppearance(list[i]);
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
            // Fewer days get wider gaps: up to 8 days use 10 on a smartphone or 20 on a tablet, 9
            // to 12 use 8 or 16, and more than 12 use 4 or 12.
            ColumnSpacing = DaysCount switch
            {
                <= 8 => DeviceHelper.OnIdiom(smartphone: 10, tablet: 20),
                <= 12 => DeviceHelper.OnIdiom(smartphone: 8, tablet: 16),
                _ => DeviceHelper.OnIdiom(smartphone: 4, tablet: 12),
            };

            // Columns and charts are added in matching order, so a chart's index in Children
            // equals its column, which SetState relies on.
            for (var i = 0; i < DaysCount; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition());

                var chart = new BarChartView()
                    .Column(i);

                Children.Add(chart);
            }
        }
    }
}
