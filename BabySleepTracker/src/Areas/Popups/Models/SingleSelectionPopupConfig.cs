/*
 * Configures a single-choice popup over ISelectable items. The title is fixed at construction, and
 * the row template defaults to SelectableCell. WithConfirmation starts as true and CanBeNull as
 * false.
 */
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Infrastructure.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Popups.Models
{
    public sealed class SingleSelectionPopupConfig
    {
        public SingleSelectionPopupConfig(string title)
        {
            Title = title;
        }

        public DataTemplate CellTemplate { get; set; } = new DataTemplate(typeof(SelectableCell));

        public ICollection<ISelectable> Items { get; set; } = new Collection<ISelectable>();

        public string Title { get; }

        public bool WithConfirmation { get; set; } = true;

        public bool CanBeNull { get; set; }

        /// <summary>
        /// Null by default, like its counterpart in the multi-selection config.
        /// </summary>
        public int? MaxSelectedItems { get; set; }
    }
}
