/*
 * Draws a row of bars, one per value in Data, and rebuilds the grid each time Data is set. Build
 * turns each value into a number and finds the largest. It then gives every bar a model that
 * carries this shared maximum. Bars join Children in the same loop that builds the models, so bar
 * i matches model i when their appearance is applied.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using BabySleepTracker.Models.Common.Stats.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Stats.Controls
{
    public sealed class StatsBarRowWidget : Grid
    {
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(nameof(Data), typeof(IReadOnlyList<IStatsValue>), typeof(StatsBarRowWidget), null);
        public IReadOnlyList<IStatsValue> Data
        {
            get => (IReadOnlyList<IStatsValue>)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        public StatsBarRowWidget() { }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Any change to Data, including a change to null, triggers a full rebuild.
            if (propertyName == nameof(Data))
            {
                Build();
            }
            base.OnPropertyChanged(propertyName);
        }

        private void Build()
        {
            // Old columns and bars are cleared first so that a rebuild never stacks on top of the
            // last one; null or empty Data then just hides the row.
            ColumnDefinitions.Clear();
            Children.Clear();
            if (Data?.Any() == true)
            {
                // Spacing shrinks as the bar count grows: 8 values use the first arm, 10 the
                // second, 13 or more the last.
                IsVisible = true;
                //расстояние между колонками
                ColumnSpacing = Data.Count switch
                {
                    <= 8 => DeviceHelper.OnIdiom(10, 20),
                    <= 12 => DeviceHelper.OnIdiom(8, 16),
                    _ => DeviceHelper.OnIdiom(4, 12)
                };
                var maxValue = 0d;
                var valueModels = new List<BarChartModel>(Data.Count);
                //получаем максимальное значение для установки максимума столбцов
                for (int i = 0; i < Data.Count; i++)
                {
                    ColumnDefinitions.Add(new());
                    var barView = new BarChartView().Column(i);
                    Children.Add(barView);
                    var value = Data[i];
                    // A time value counts as its total minutes, so 1 h 30 min becomes 90. An int
                    // value is used as it is. Any other kind counts as 0 but still gets a column.
                    double valueDouble = value switch
                    {
                        TimeStatsValue time => time.Value.TotalMinutes,
                        IntStatsValue @int => @int.Value,
                        _ => 0
                    };
                    maxValue = System.Math.Max(valueDouble, maxValue);
                    valueModels.Add(new BarChartModel
                    {
                        Value = valueDouble,
                        ValueString = value.GetStringWithPlaceholder(string.Empty),
                        NormStatus = value.NormStatus,
                        ColumnsCount = Data.Count
                    });
                }
                // Max and IsActive can only be set after every value has been seen. IsActive is
                // the same for all bars and is false only when no value is above 0; values 0, 0, 0
                // give Max 0 and all bars inactive.
                foreach (var item in valueModels)
                {
                    item.Max = maxValue;
                    item.IsActive = valueModels.Any(x => x.Value > 0);
                }
                for (int i = 0; i < valueModels.Count; i++)
                {
                    // Children holds only the bars added above, in order, so index i pairs each
                    // bar with its model.
                    if (Children.ElementAt(i) is BarChartView barView)
                    {
                        barView.SetAppearance(valueModels[i]);
                    }
                }
            }
            else
            {
                IsVisible = false;
            }
        }
    }
}
