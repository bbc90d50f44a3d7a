/*
 * Describes a context menu popup: a changeable title and two separate item lists, primary and
 * secondary. Both lists start empty, and callers fill them in place because neither list can be
 * replaced.
 */
using BabySleepTracker.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BabySleepTracker.Areas.Popups.Models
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
