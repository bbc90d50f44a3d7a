/*
 * View model for a context menu popup with a primary and a secondary list of entries. Init points
 * every entry's TapCommand at OnSelectItem, marks list ends with SetFirstAndLast and copies both
 * lists into bound collections. A tap toggles that entry's selection, clears entries with other
 * Text, then runs the parent popup's ConfirmCommand. GetResult reads back the selected entry.
 * Parent must be set before any tap.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;

namespace BabySleepTracker.Features.Popups.Common
{
    public sealed class ContextMenuPopupViewModel : PopupViewModelBase<IContextMenuItem>
    {
        /// <summary>
        /// Items are searched before SecondaryItems, so a selected primary entry wins; the result
        /// is null when no entry is selected.
        /// </summary>
        public override IContextMenuItem GetResult() =>
            Items.FirstOrDefault(x => x.IsSelected) ??
            SecondaryItems.FirstOrDefault(x => x.IsSelected);

        public void Init(ContextMenuPopupConfig config)
        {
            foreach (var item in config.Items)
            {
                item.TapCommand = SelectItemCommand;
            }

            config.Items.SetFirstAndLast();
            Items = new ObservableCollection<IContextMenuItem>(config.Items);
            foreach (var item in config.SecondaryItems)
            {
                item.TapCommand = SelectItemCommand;
            }
            
            config.SecondaryItems.SetFirstAndLast();
            SecondaryItems = new ObservableCollection<IContextMenuItem>(config.SecondaryItems);

            // IsModified is a constant, so raising the change here only makes bindings read it
            // after the lists are set.
            OnPropertyChanged(nameof(IsModified));
        }

        private ICommand SelectItemCommand => CommandHelper.Create<IContextMenuItem>(OnSelectItem);

        private void OnSelectItem(IContextMenuItem item)
        {
            if (item == null)
            {
                return;
            }

            // Tapping an already selected entry deselects it, so the confirm below can yield a
            // null result.
            item.IsSelected = !item.IsSelected;
            // Entries in both lists are cleared, matched by Text, so entries sharing the tapped
            // entry's Text keep their state.
            foreach (var itemOther in
                Items.Concat(SecondaryItems).Where(x => x.Text != item.Text))
            {
                itemOther.IsSelected = false;
            }

            // Confirming on every tap closes the menu after one choice.
            Parent.ConfirmCommand.Execute(null);
        }

        public PopupBaseWithResult<IContextMenuItem> Parent { private get; set; }

        private ObservableCollection<IContextMenuItem> _items = new ObservableCollection<IContextMenuItem>();
        public ObservableCollection<IContextMenuItem> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        private ObservableCollection<IContextMenuItem> _secondaryItems =
            new ObservableCollection<IContextMenuItem>();
        public ObservableCollection<IContextMenuItem> SecondaryItems
        {
            get => _secondaryItems;
            private set => SetProperty(ref _secondaryItems, value);
        }

        public override bool IsModified => true;
    }
}
