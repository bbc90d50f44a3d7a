/*
 * Lays out one StatsTextFullInfoWidget per day column and fills them from the bindable Data list.
 * Each subclass sets the number of days and the padding. The base constructor builds the columns
 * and widgets from those values, then runs SetState. SetState shows the row only when Data has
 * exactly one value per day, assigning value i to the widget in column i.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Models.Stats.StatsValues;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Thickness = Xamarin.Forms.Thickness;

namespace BabySleepTracker.Areas.Stats.Controls
{
    public sealed class StatsTextCellFullInfoRow7Widget : StatsTextCellFullInfoRowWidgetBase
    {
        protected override int DaysCount => 7;
        /// <summary>
        /// Build reads this inside the base constructor, before any subclass constructor body runs,
        /// so it must not depend on subclass fields. The same holds for DaysCount.
        /// </summary>
        protected override Thickness WidgetPadding => new Thickness(4);
    }

    public sealed class StatsTextCellFullInfoRow8Widget : StatsTextCellFullInfoRowWidgetBase
    {
        protected override int DaysCount => 8;
        protected override Thickness WidgetPadding => new Thickness(4);
    }

    public sealed class StatsTextCellFullInfoRow9Widget : StatsTextCellFullInfoRowWidgetBase
    {
        protected override int DaysCount => 9;
        protected override Thickness WidgetPadding => new Thickness(4);
    }

    public abstract class StatsTextCellFullInfoRowWidgetBase : Grid
    {
        protected abstract int DaysCount { get; }

        protected abstract Thickness WidgetPadding { get; }

        protected StatsTextCellFullInfoRowWidgetBase()
        {
            // The order matters, because SetState looks widgets up by child index and Build is
            // what creates them.
            Build();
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
            var count = Data?.Count;

            // Unlike the comparison row, this row needs one value per day. A 7-day row needs 7
            // values, and null, 6 or 8 values hide it.
            if (count == DaysCount)
            {
                IsVisible = true;

                for (var i = 0; i < Data.Count; i++)
                {
                    // Child i is the widget Build placed in column i. The type check skips any
                    // child that is not one of these widgets.
                    if (Children.ElementAt(i) is StatsTextFullInfoWidget cell)
                    {
                        cell.Value = Data[i];
                    }
                }
            }
            else
            {
                IsVisible = false;
            }
        }

        private void Build()
        {
            for (var i = 0; i < DaysCount; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition());
            }

            for (var i = 0; i < DaysCount; i++)
            {
                StatsTextFullInfoWidget textWidget =
                    new StatsTextFullInfoWidget().Padding(WidgetPadding).Column(i);

                Children.Add(textWidget);
            }
        }

        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(nameof(Data), typeof(IList<IStatsValueBase>), typeof(StatsTextCellFullInfoRowWidgetBase));
    }
}
