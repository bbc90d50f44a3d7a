/*
 * Lays out one StatsTextFullInfoWidget per entry of Data, each in its own equal-width column with
 * 4 units of padding. Every change to Data clears the grid and builds it again. A null or empty
 * list hides the row. Null entries still get a column and are passed on to their widget as null.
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
    public sealed class StatsTextCellFullInfoRowWidget : Grid
    {
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(
                nameof(Data), typeof(IList<IStatsValue?>), typeof(StatsTextCellFullInfoRowWidget),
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
            // Columns and children are both cleared, so a shorter list does not leave stale
            // trailing columns behind.
            ColumnDefinitions.Clear();
            Children.Clear();

            if (Data is not null && Data.Any())
            {
                IsVisible = true;
                
                // Column i holds value i, so on-screen order follows the list order.
                for (int i = 0; i < Data.Count; i++)
                {
                    ColumnDefinitions.Add(new ColumnDefinition());
                    IStatsValue? value = Data[i];

                    // Each cell widget receives its value once at construction. Changing a single
                    // value therefore means assigning a new Data list, which rebuilds every cell.
                    var ctrl = new StatsTextFullInfoWidget(value)
                        .Padding(new Thickness(4))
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
