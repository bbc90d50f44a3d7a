/*
 * View model for a context-menu popup that shows a primary and a secondary list of items and
 * returns the tapped item as its result. Init points every item's tap at one select handler, which
 * toggles the item, deselects other primary items and asks Parent to confirm. GetResult then reads
 * back the selected item, so Parent must be set before any tap.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;

namespace BabySleepTracker.Areas.Popups.Common
{
    public sealed class ContextMenuPopupViewModel : PopupViewModelBase<IContextMenuItem>
    {
        public override IContextMenuItem GetResult()
        {
            // The primary list is checked first, so a selected primary item wins over a secondary
            // one; with nothing selected in either list the result is null.
            var result = Items.FirstOrDefault(x => x.IsSelected);
            result ??= SecondaryItems.FirstOrDefault(x => x.IsSelected);
            return result;
        }

        public void Init(ContextMenuPopupConfig config)
        {
            foreach (var item in config.Items)
                item.TapCommand = SelectItemCommand;

            UiListHelper.SetFirstAndLast(config.Items);
            Items = new ObservableCollection<IContextMenuItem>(config.Items);

            foreach (var item in config.SecondaryItems)
                item.TapCommand = SelectItemCommand;

            UiListHelper.SetFirstAndLast(config.SecondaryItems);
            SecondaryItems = new ObservableCollection<IContextMenuItem>(config.SecondaryItems);

            OnPropertyChanged(nameof(IsModified));
        }

        /// <summary>
        /// Being expression-bodied, each read builds a new command, so every item gets its own
        /// instance.
        /// </summary>
        private ICommand SelectItemCommand => CommandHelper.Create<IContextMenuItem>(OnSelectItem);

        private void OnSelectItem(IContextMenuItem item)
        {
            if (item == null)
                return;

            item.IsSelected = !item.IsSelected;

            // Only primary items are cleared, and only those whose Text differs, so secondary
            // selections stay as they are.
            foreach (var i in Items.Where(x => x.Text != item.Text))
                i.IsSelected = false;

            Parent.ConfirmCommand.Execute(null);
        }

        private ObservableCollection<IContextMenuItem> _items = new ObservableCollection<IContextMenuItem>();
        private ObservableCollection<IContextMenuItem> _secondaryItems = new ObservableCollection<IContextMenuItem>();

        public PopupBaseWithResult<IContextMenuItem> Parent { private get; set; }

        public ObservableCollection<IContextMenuItem> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        public ObservableCollection<IContextMenuItem> SecondaryItems
        {
            get => _secondaryItems;
            private set => SetProperty(ref _secondaryItems, value);
        }

        public override bool IsModified => true;
    }
}
