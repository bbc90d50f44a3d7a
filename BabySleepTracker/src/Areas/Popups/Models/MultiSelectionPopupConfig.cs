/*
 * Configures a popup over a list of ISelectable items with a title, a vertical-layout flag that
 * starts true, and an optional MaxSelectedItems. Every setting can be replaced after construction.
 */
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Infrastructure.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Popups.Models
{
    public sealed class MultiSelectionPopupConfig
    {
        public MultiSelectionPopupConfig(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Each config instance builds its own DataTemplate around SelectableCell; assign another
        /// template to change how the item rows are rendered.
        /// </summary>
        public DataTemplate CellTemplate { get; set; } = new DataTemplate(typeof(SelectableCell));

        public ICollection<ISelectable> Items { get; set; } = new Collection<ISelectable>();

        public bool IsVertical { get; set; } = true;

        public string Title { get; set; }

        /// <summary>
        /// Null by default, meaning no limit value is supplied.
        /// </summary>
        public int? MaxSelectedItems { get; set; }
    }
}
