/*
 * Rebuilds the cell's grids when the bound Data, CompareData or MedianData properties change,
 * laying out one column per Data item in grdContent.
 */
using System.Linq;
using BabySleepTracker.Areas.Stats.Cells.Base;
using BabySleepTracker.Areas.Stats.Controls;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.Cells
{
    public partial class StatsTextCell : StatsCellBase
    {
        public StatsTextCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each property name is checked separately, and the base handler runs after the grids are
        /// updated.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if(propertyName == nameof(Data))
            {
                SetData();
            }
            
            if(propertyName == nameof(CompareData))
            {
                SetCompareData(grdCompare);
            }
            
            if(propertyName == nameof(MedianData))
            {
                SetMedian(grdMinMax);
            }

            base.OnPropertyChanged(propertyName);
        }

        private void SetData()
        {
            // Clearing first stops a new Data list from adding to the old layout, so a null or
            // empty list leaves the grid blank.
            grdContent.ColumnDefinitions.Clear();
            grdContent.Children.Clear();

            if (Data?.Any() == true)
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    // A ColumnDefinition with no width given gets an equal share of the width, so
                    // seven items give seven equal columns, numbered 0 to 6.
                    grdContent.ColumnDefinitions.Add(new ColumnDefinition());

                    // Every cell gets the total item count as DaysCount, not its own position.
                    var cell = new TableRowCellControl { Value = Data[i],
                                                         DaysCount = Data.Count };

                    Grid.SetColumn(cell, i);

                    grdContent.Children.Add(cell);
                }
            }
        }
    }
}
