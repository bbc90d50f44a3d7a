/*
 * Selectable context-menu list item with an IsDestruction flag.
 */
using BabySleepTracker.Infrastructure.Interfaces;

namespace BabySleepTracker.Models.Common;

public interface IContextMenuItem : ISelectable, IUiListItem
{
    bool IsDestruction { get; set; }
}
