/*
 * Configures a popup for picking several ISelectable items from Items, each row drawn through
 * CellTemplate.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Infrastructure.Interfaces;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Popups.Models
{
    public sealed class MultiSelectionPopupConfig
    {
        public MultiSelectionPopupConfig(string title)
        {
            Title = title;
        }

        public string Title { get; set; }

        public int? MaxSelectedItems { get; set; }

        public ICollection<ISelectable> Items { get; set; } = new Collection<ISelectable>();

        /// <summary>
        /// Each config gets its own DataTemplate that builds SelectableCell views. A caller may
        /// assign a template for a different cell type.
        /// </summary>
        public DataTemplate CellTemplate { get; set; } = new DataTemplate(typeof(SelectableCell));
    }
}
