/*
 * Lays out a row of short stat cells, one grid column and one StatsTextShortInfoWidget per day,
 * with the day count supplied by a subclass. Build creates the columns and cells once, in the
 * constructor. SetState then copies each item of Data into the cell at the same position. It runs
 * at construction and again whenever Data changes. The row is hidden unless Data holds exactly one
 * value per day.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Controls
{
    public abstract class StatsTextCellShortInfoRowWidgetBase : Grid
    {
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(
                nameof(Data),
                typeof(IList<Models.Stats.StatsValues.IStatsValueBase>),
                typeof(StatsTextCellShortInfoRowWidgetBase),
                default(IList<Models.Stats.StatsValues.IStatsValueBase>),
                BindingMode.OneWay);

        /// <summary>
        /// Read by the base constructor, before any subclass constructor body runs, so an override
        /// must return its count without relying on subclass fields set in that constructor.
        /// </summary>
        protected abstract int DaysCount { get; }
            
        protected StatsTextCellShortInfoRowWidgetBase()
        {
            Build();
            SetState();
        }

        public IList<Models.Stats.StatsValues.IStatsValueBase> Data
        {
            get => (IList<Models.Stats.StatsValues.IStatsValueBase>) GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(Data):
                {
                    // SetState runs before the base notification, so listeners see the row already
                    // updated.
                    SetState();
                    break;
                }
            }
            
            base.OnPropertyChanged(propertyName);
        }

        private void SetState()
        {
            // A null Data gives a null Count, which never equals DaysCount, so the row hides. For
            // example, with DaysCount 7, six values hide the row and the cells keep whatever
            // values they had before.
            if (Data?.Count == DaysCount)
            {
                IsVisible = true;
                for (var i = 0; i < Data.Count; i++)
                    if (Children.ElementAt(i) is StatsTextShortInfoWidget widget)
                        widget.Value = Data[i];
            }
            else IsVisible = false;
        }

        private void Build()
        {
            for (var i = 0; i < DaysCount; i++)
                ColumnDefinitions.Add(new ColumnDefinition());  
            
            for (var i = 0; i < DaysCount; i++)
                Children.Add(new StatsTextShortInfoWidget().Column(i));
        }
    }
}
