/*
 * Draws comparison values as rotated labels, one for each entry of Data that is active for
 * comparison. The grid gets one more column than there are values, and each label spans its own
 * column and the next one. This centres the label on the boundary between them. Every change to
 * Data clears all columns and children and builds them again. The grid hides itself when Data is
 * null or no entry is active.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Stats.Controls
{
    public sealed class StatsCellShortInfoCompareWidget : Grid
    {
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(
                nameof(Data), typeof(IList<IStatsValue?>), typeof(StatsCellFullInfoCompareWidget),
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
                SetState();
            }
            
            base.OnPropertyChanged(propertyName);
        }

        private void SetState()
        {
            // Clearing first keeps repeated assignments from stacking old labels or columns on top
            // of the new ones.
            Children.Clear();
            ColumnDefinitions.Clear();

            if (Data is not null && Data.Any(x => x is not null && x.IsActiveForCompare))
            {
                IsVisible = true;

                // The extra column lets value i span columns i and i+1. For example, 3 values give
                // 4 columns: value 0 covers columns 0–1 and value 2 covers columns 2–3.
                int columnsCount = Data.Count + 1;

                for (int i = 0; i < columnsCount; i++)
                {
                    ColumnDefinitions.Add(new ColumnDefinition());
                }

                for (int i = 0; i < columnsCount - 1; i++)
                {
                    IStatsValue? x = Data[i];
                    
                    // Inactive entries keep their column slot but draw nothing, so the remaining
                    // labels stay in place.
                    if (x is not null && x.IsActiveForCompare)
                    {
                        // The negative padding gives the rotated label 20 units of extra room on
                        // every side beyond the 80-high cell. Without it, the turned text would be
                        // squeezed into the narrow column width.
                        ContentView icon = new ContentView
                            {
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                HeightRequest = 80,
                                Padding = new Thickness(-20)
                            }
                            .Column(i)
                            .ColumnSpan(2);

                        StatsValueWithSignLabel ctrl = new StatsValueWithSignLabel()
                            .FontSize(FontSizes.Smallest)
                            .CenterExpand();
                        // A -90 rotation turns the text to read from bottom to top, so long values
                        // fit the narrow column.
                        ctrl.Rotation = -90;

                        ctrl.SecondaryTextColor();
                        ctrl.Value = x;

                        icon.Content = ctrl;
                        Children.Add(icon);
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
