/*
 * Shows three stats values in the named controls ctrlMin, ctrlMed and ctrlMax, filled from the
 * bindable Data list. Whenever Data changes, SetState copies the values in order, or hides the
 * grid if the list does not fit.
 */
using System.Collections.Generic;
using BabySleepTracker.Models.Stats.StatsValues;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.Controls
{
    public partial class StatsCellMedianFooterWidget : Grid
    {
        public StatsCellMedianFooterWidget()
        {
            InitializeComponent();

            // Data is still null during construction, so the footer starts hidden until a list is
            // bound.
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
            // A null list makes Count null, and null == 3 is false, so null and lists of any
            // length other than three all hide the grid instead of indexing past the end.
            if (Data?.Count == 3)
            {
                IsVisible = true;

                ctrlMin.Value = Data[0];
                ctrlMed.Value = Data[1];
                ctrlMax.Value = Data[2];
            }
            else
            {
                IsVisible = false;
            }
        }

        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(nameof(Data), typeof(IList<IStatsValueBase>), typeof(StatsCellMedianFooterWidget));
    }
}
