/*
 * Draws a bar chart into grdChart from the bound Data list, one star-width column and one
 * BarChartView per entry. Changes to CompareData and MedianData redraw their own grids instead.
 * Each entry becomes a number (total minutes for time values, the count for int values, 0
 * otherwise) and is paired with the cached status for its date. Every bar shares the largest
 * number as its scale.
 */
using System;
using System.Linq;
using BabySleepTracker.Areas.Stats.Cells.Base;
using BabySleepTracker.Areas.Stats.Controls;
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Helpers;
using BabySleepTracker.Models.Stats.StatsValues;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Stats.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarDayCell : StatsCellBase
    {
        public BarDayCell()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Data))
            {
                SetData();
            }
            else if (propertyName == nameof(CompareData))
            {
                this.SetCompareData(this.grdCompare);
            }
            else if (propertyName == nameof(MedianData))
            {
                this.SetMedian(this.grdMinMax);
            }

            base.OnPropertyChanged(propertyName);
        }

        private void SetData()
        {
            // Clearing first means a null, empty or all-zero Data leaves a blank chart rather than
            // old bars.
            this.grdChart.ColumnDefinitions.Clear();
            this.grdChart.Children.Clear();

            if (this.Data == null)
            {
                return;
            }

            // The scale starts at 0, so it never drops below zero; values 30, 90 and 45 give every
            // bar a Max of 90.
            var maxValue = 0d;
            var barChartModelsTemp = new System.Collections.Generic.List<BarChartModel>(this.Data.Count);
            foreach (var item in this.Data)
            {
                var minutesValue = item is TimeStatsValue timeValue
                    ? timeValue.Value.TotalMinutes
                    : item is IntStatsValue intValue
                        ? intValue.Value
                        : 0;
                maxValue = Math.Max(minutesValue, maxValue);

                // When the date has no cached entry, dayStatus keeps its type's default value.
                InMemoryCache.DayStatuses.TryGetValue(item.Date.Date, out var dayStatus);
                barChartModelsTemp.Add(new BarChartModel
                {
                    DayStatus = dayStatus,
                    Value = minutesValue,
                    ValueString = StatsValueHelper.GetStringWithPlaceholder(item),
                    NormStatus = item.NormStatus,
                    ColumnsCount = this.Data.Count,
                });
            }

            // If every status equals 0, all are cleared to null, so no bar shows a status.
            if (barChartModelsTemp.All(x => x.DayStatus == 0))
            {
                foreach(var x in barChartModelsTemp)
                {
                    x.DayStatus = null;
                }
            }

            foreach (var x in barChartModelsTemp)
            {
                x.Max = maxValue;
                // IsActive comes out the same for every bar: true only when at least one value is
                // above zero.
                x.IsActive = barChartModelsTemp.Any(x => x.Value > 0);
            }

            // With no positive value, nothing is added and the grid stays cleared.
            var isNotEmpty = barChartModelsTemp.Any(x => x.IsActive);
            if (!isNotEmpty)
            {
                return;
            }

            
            // Spacing narrows as bars are added: up to 8, then 9 to 12, then more; OnIdiom picks
            // one of each pair by device idiom.
            if (barChartModelsTemp.Count <= 8)
            {
                this.grdChart.ColumnSpacing = DeviceHelper.OnIdiom(10, 20);
            }            
            else if (barChartModelsTemp.Count <= 12)
            {
                this.grdChart.ColumnSpacing = DeviceHelper.OnIdiom(8, 16);
            }
            else
            {
                this.grdChart.ColumnSpacing = DeviceHelper.OnIdiom(4, 12);
            }

            for (var i = 0; i < barChartModelsTemp.Count; i++)
            {
                var item = barChartModelsTemp[i];
                // A default ColumnDefinition is one star wide, so all bars share the width
                // equally.
                this.grdChart.ColumnDefinitions.Add(new ColumnDefinition());
                var view = new BarChartView();
                view.SetAppearance(item);
                view.Column(i);
                this.grdChart.Children.Add(view);
            }
        }
    }
}
