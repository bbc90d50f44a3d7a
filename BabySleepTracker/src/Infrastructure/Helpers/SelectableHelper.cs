using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Interfaces;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class SelectableHelper
    {
        /// <summary>
        /// Updates the selection in the collection.
        /// </summary>
        /// <param name="selectedItem">A selected item.</param>
        /// <param name="items">All items.</param>
        public static void SetSelection(this ISelectable selectedItem, IEnumerable<ISelectable> items)
        {
            foreach (var item in items)
            {
                // Selection is matched by Text, so every item whose text equals the selected one's
                // is marked selected.
                item.IsSelected = item.Text == selectedItem.Text;
            }
        }

        /// <summary>
        /// Updates the selection in the collection.
        /// It will be possible to remove the selection.
        /// </summary>
        /// <param name="selectedItem">A selected item.</param>
        /// <param name="items">All items.</param>
        public static void SetNullableSelection(ISelectable selectedItem, IEnumerable<ISelectable> items)
        {
            // Toggles the tapped item, so tapping the selected item again leaves nothing selected.
            selectedItem.IsSelected = !selectedItem.IsSelected;

            // Items sharing the tapped item's text are skipped and keep their previous state.
            foreach (var item in items.Where(x => x.Text != selectedItem.Text))
            {
                item.IsSelected = false;
            }
        }
    }
}
