/*
 * Exposes a list of ISelectable items as read-only; ReadOnlyCollection wraps the given list
 * without copying it, so later changes to that list show through.
 */
using BabySleepTracker.Infrastructure.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BabySleepTracker.Areas.Popups.Models
{
    public sealed class SelectableReadonlyCollection : ReadOnlyCollection<ISelectable>
    {
        public SelectableReadonlyCollection(IList<ISelectable> list) : base(list)
        {
        }
    }
}
