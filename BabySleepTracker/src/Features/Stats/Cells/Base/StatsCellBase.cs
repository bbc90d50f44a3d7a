/*
 * Holds three list properties for statistics cells and binds them to the cell's binding context.
 * The constructor attaches path-only bindings, so every derived cell, such as one built from
 * markup, gets Data, CompareData and MedianData filled from the item it shows without declaring
 * those bindings itself. The properties then read and write the bound values through the usual
 * GetValue and SetValue pairs.
 */
using System.Collections.Generic;
using BabySleepTracker.Features.Stats.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Stats.Cells.Base
{
  /// <summary>
  /// Base class for custom statistics cells which responds to Data, CompareData and MedianData properties
  /// </summary>
  public abstract class StatsCellBase : StackLayoutWithTap
  {
    public static readonly BindableProperty DataProperty =
      BindableProperty.Create(
        nameof(Data),
        typeof(IReadOnlyList<IStatsValue>),
        typeof(StatsCellBase),
        null,
        BindingMode.OneWay);
    public static readonly BindableProperty CompareDataProperty =
      BindableProperty.Create(
        nameof(CompareData),
        typeof(IReadOnlyList<IStatsValue>),
        typeof(StatsCellBase),
        null,
        BindingMode.OneWay);

    public static readonly BindableProperty MedianDataProperty =
      BindableProperty.Create(
        nameof(MedianData),
        typeof(IReadOnlyList<IStatsValue>),
        typeof(StatsCellBase),
        null,
        BindingMode.OneWay);

    /// <summary>
    /// Bindings carry only a path, so they resolve against whatever BindingContext the cell
    /// receives later; until one is set, all three values stay at their null default.
    /// </summary>
    protected StatsCellBase()
    {
      // nameof keeps these paths in step with renames on StatsTextCellItem, but the bindings work
      // with any context that exposes properties of these names.
      SetBinding(DataProperty, new Binding(nameof(StatsTextCellItem.Data)));
      SetBinding(CompareDataProperty, new Binding(nameof(StatsTextCellItem.CompareData)));
      SetBinding(MedianDataProperty, new Binding(nameof(StatsTextCellItem.MedianData)));
    }

    /// <summary>
    /// The actual data to show on the cell
    /// </summary>
    public IReadOnlyList<IStatsValue> Data
    {
      get => (IReadOnlyList<IStatsValue>) GetValue(DataProperty);
      set => SetValue(DataProperty, value);
    }

    /// <summary>
    /// The data to compare to actual data
    /// </summary>
    public IReadOnlyList<IStatsValue> CompareData
    {
      get => (IReadOnlyList<IStatsValue>) GetValue(CompareDataProperty);
      set => SetValue(CompareDataProperty, value);
    }

    /// <summary>
    /// The data to show on median footer
    /// </summary>
    public IReadOnlyList<IStatsValue> MedianData
    {
      get => (IReadOnlyList<IStatsValue>) GetValue(MedianDataProperty);
      set => SetValue(MedianDataProperty, value);
    }
  }
}
