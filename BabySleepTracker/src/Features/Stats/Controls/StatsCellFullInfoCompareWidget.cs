/*
 * Shows a row of comparison labels for the values in Data and rebuilds it whenever Data is set.
 * The grid gets one more column than there are values. Each value marked active for comparison
 * gets a label that starts in its own column and spans into the next. The row is hidden when Data
 * is null or has no active value.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Stats.Controls
{
    public sealed class StatsCellFullInfoCompareWidget : Grid
    {
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(nameof(Data), typeof(IList<IStatsValue>), typeof(StatsCellFullInfoCompareWidget), null);
        public IList<IStatsValue> Data
        {
            get => (IList<IStatsValue>)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        public StatsCellFullInfoCompareWidget() { }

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
            Children.Clear();
            this.ColumnDefinitions.Clear();
            // Visibility depends on the comparison flags, not on the count: a non-empty list whose
            // items are all inactive still hides the row.
            if (Data?.Any(x => x.IsActiveForCompare) == true)
            {
                IsVisible = true;
                //определяем максимальное количество колонок
                var countColumns = Data.Count + 1;
                // With 3 values this makes 4 columns. Value 0 spans columns 0–1 and value 2 spans
                // columns 2–3, so the extra column is used only by the last label's span.
                for (int i = 0; i < countColumns; i++) ColumnDefinitions.Add(new());
                for (int i = 0; i < countColumns - 1; i++)
                {
                    var cellInfo = Data[i];
                    // An inactive value gets no label and its column stays empty, so later labels
                    // keep their own positions and don't shift left.
                    if (cellInfo.IsActiveForCompare)
                    {
                        var label = new StatsValueWithSignLabel()
                            .FontSize(FontSizes.Smallest)
                            .CenterHorizontal()
                            .Column(i)
                            .ColumnSpan(2);
                        label.SecondaryTextColor();
                        label.Value = cellInfo;
                        Children.Add(label);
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
