using BabySleepTracker.Infrastructure.Interfaces;

namespace BabySleepTracker.Models;

public interface IContextMenuItem : ISelectable, IUiListItem
{
    bool IsDestruction { get; set; }
}
