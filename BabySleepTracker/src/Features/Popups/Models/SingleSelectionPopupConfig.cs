/*
 * Configures a popup for choosing one ISelectable item from Items. The title is fixed at
 * construction, CanBeNull starts false, and rows are built from SelectableCell unless CellTemplate
 * is replaced.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Infrastructure.Interfaces;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Popups.Models
{
    public sealed class SingleSelectionPopupConfig
    {
        public SingleSelectionPopupConfig(string title)
        {
            Title = title;
        }

        public string Title { get; }

        public bool CanBeNull { get; set; }

        public ICollection<ISelectable> Items { get; set; } = new Collection<ISelectable>();

        public DataTemplate CellTemplate { get; set; } = new DataTemplate(typeof(SelectableCell));
    }
}
