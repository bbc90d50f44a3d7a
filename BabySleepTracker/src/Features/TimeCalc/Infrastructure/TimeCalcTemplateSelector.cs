/*
 * Picks a cell layout for each list item: a TimeCalcItem gets TimeCalcCell, and anything else,
 * including null, gets TimeCalcButtonCell.
 */
using BabySleepTracker.Features.TimeCalc.Cells;
using BabySleepTracker.Features.TimeCalc.ViewModels.Items;
using Xamarin.Forms;

namespace BabySleepTracker.Features.TimeCalc.Infrastructure;

public sealed class TimeCalcTemplateSelector
    : DataTemplateSelector
{
    /// <summary>
    /// Both templates are built once per selector and reused for every item.
    /// </summary>
    private readonly DataTemplate _default = new (typeof (TimeCalcCell));

    private readonly DataTemplate _button = new(typeof(TimeCalcButtonCell));

    protected override DataTemplate OnSelectTemplate(
        object item,
        BindableObject container)
    {
        return item is TimeCalcItem
            ? _default
            : _button;
    }
}
