/*
 * Fills a min / median / max footer from a three-item Data list. Item 0 goes to the start-aligned
 * "min" child, item 1 to the centred "med" child and item 2 to the end-aligned "max" child, all
 * declared in the XAML. SetState runs from the constructor and again whenever Data changes. The
 * grid hides itself whenever the list is null or has any count other than three.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Data.Converters;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsCellMedianFooterWidget : Grid
    {
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(
                nameof(Data), typeof(IList<IStatsValue>), typeof(StatsCellMedianFooterWidget),
                defaultValue: null, propertyChanged: null, defaultBindingMode: BindingMode.OneWay);

        public IList<IStatsValue?> Data
        {
            get => (IList<IStatsValue?>)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        public StatsCellMedianFooterWidget() : base()
        {
            InitializeComponent();

            // Data still holds its null default here, so the footer starts hidden until a list is
            // bound.
            SetState();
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
            // A null list gives a null count, which never equals 3, so null falls into the hidden
            // branch along with lists that are too short or too long.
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
    }
}
