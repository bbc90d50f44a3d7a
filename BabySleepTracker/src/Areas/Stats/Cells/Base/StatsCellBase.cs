/*
 * Gives derived stats tiles three bindable lists that fill themselves from the BindingContext. The
 * constructor binds each property to the context member of the same name, so a tile needs only a
 * context that exposes Data, CompareData and MedianData.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Models.Stats.StatsValues;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.Cells.Base
{
    public abstract class StatsCellBase : StackLayoutWithTap
    {
        protected StatsCellBase()
        {
            // Sets the resting color inherited from StackLayoutWithTap to transparent; a derived
            // tile can assign another color after this runs.
            NormalColor = Color.Transparent;

            // The path resolves against the BindingContext. If the context has no member by that
            // name, the property stays at its null default, so derived code must handle null
            // lists.
            SetBinding(DataProperty, "Data");
            SetBinding(CompareDataProperty, "CompareData");
            SetBinding(MedianDataProperty, "MedianData");
        }

        /// <summary>
        /// With OneWay mode, values flow from the context into the tile and never back.
        /// </summary>
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(nameof(Data), typeof(IReadOnlyList<IStatsValueBase>), typeof(StatsCellBase), null, BindingMode.OneWay);

        public static readonly BindableProperty CompareDataProperty =
            BindableProperty.Create(nameof(CompareData), typeof(IReadOnlyList<IStatsValueBase>), typeof(StatsCellBase), null, BindingMode.OneWay);

        public static readonly BindableProperty MedianDataProperty =
            BindableProperty.Create(nameof(MedianData), typeof(IReadOnlyList<IStatsValueBase>), typeof(StatsCellBase), null, BindingMode.OneWay);

        public IReadOnlyList<IStatsValueBase> Data
        {
            get => (IReadOnlyList<IStatsValueBase>)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        public IReadOnlyList<IStatsValueBase> CompareData
        {
            get => (IReadOnlyList<IStatsValueBase>)GetValue(CompareDataProperty);
            set => SetValue(CompareDataProperty, value);
        }

        public IReadOnlyList<IStatsValueBase> MedianData
        {
            get => (IReadOnlyList<IStatsValueBase>)GetValue(MedianDataProperty);
            set => SetValue(MedianDataProperty, value);
        }
    }
}
