/*
 * Lays out one StatsTextShortInfoWidget per entry of Data, each in its own equal-width column with
 * no extra padding. Every change to Data clears the grid and rebuilds it. A null or empty list
 * hides the row, and null entries still get a column.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Data.Converters;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using BabySleepTracker.Models.Extensions;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Stats.Controls
{
    public sealed class StatsTextCellShortInfoRowWidget : Grid
    {
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(
                nameof(Data), typeof(IList<IStatsValue?>), typeof(StatsTextCellShortInfoRowWidget),
                defaultValue: null, propertyChanged: null, defaultBindingMode: BindingMode.OneWay);

        public IList<IStatsValue?> Data
        {
            get => (IList<IStatsValue?>)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Data))
            {
                Build();
            }

            base.OnPropertyChanged(propertyName);
        }

        private void Build()
        {
            // Clearing both collections keeps a rebuild from leaving columns or children from the
            // previous list.
            ColumnDefinitions.Clear();
            Children.Clear();

            if (Data is not null && Data.Any())
            {
                IsVisible = true;

                for (int i = 0; i < Data.Count; i++)
                {
                    ColumnDefinitions.Add(new ColumnDefinition());
                    IStatsValue? value = Data[i];

                    // The value, null included, goes to the cell at construction. A later change
                    // requires a new Data list.
                    var ctrl = new StatsTextShortInfoWidget(value)
                        .Column(i);

                    Children.Add(ctrl);
                }
            }
            else
            {
                IsVisible = false;
            }
        }
    }
}
