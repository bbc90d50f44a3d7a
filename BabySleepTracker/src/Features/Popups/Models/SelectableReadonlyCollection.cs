/*
 * Wraps an IList of ISelectable items in a read-only view. The list is not copied, so later
 * changes to the underlying list show through.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BabySleepTracker.Infrastructure.Interfaces;

namespace BabySleepTracker.Features.Popups.Models
{
    public sealed class SelectableReadonlyCollection : ReadOnlyCollection<ISelectable>
    {
        public SelectableReadonlyCollection(IList<ISelectable> list)
            : base(list)
        {
        }
    }
}
