/*
 * Holds a title and two item lists for a context menu popup. Both lists start empty and have no
 * setter, so callers fill them with Add rather than replacing them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BabySleepTracker.Models.Common;

namespace BabySleepTracker.Features.Popups.Models
{
    public sealed class ContextMenuPopupConfig
    {
        public ContextMenuPopupConfig(string title)
        {
            Title = title;
        }

        public string Title { get; set; }

        public ICollection<IContextMenuItem> Items { get; } = new Collection<IContextMenuItem>();

        public ICollection<IContextMenuItem> SecondaryItems { get; } = new Collection<IContextMenuItem>();
    }
}
