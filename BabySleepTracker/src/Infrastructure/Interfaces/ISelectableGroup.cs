/*
 * A selectable list item that holds a settable collection of selectable children.
 */
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Interfaces;

public interface ISelectableGroup : ISelectable, IUiListItem
{
    IReadOnlyCollection<ISelectable> Items { get; set; }
}
