/*
 * Backs a popup that lets the user pick at most one item from a list passed in through Init.
 * Tapping an item toggles it, clears the others and immediately runs the Parent popup's confirm
 * command. GetResult then hands back the selected item, or null. IsModified compares the current
 * selection's text with the one recorded at Init.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Features.Popups.Common
{
    public sealed class SingleSelectionPopupViewModel : PopupViewModelBase<ISelectable>
    {
        /// <summary>
        /// Text of the item that was selected when Init ran, or empty if none was selected, so
        /// "nothing selected" compares equal to an originally empty choice.
        /// </summary>
        private string _originalSelection = string.Empty;

        public SingleSelectionPopupViewModel()
        {
        }

        public PopupBaseWithResult<ISelectable> Parent { private get; set; }

        public ObservableCollection<ISelectable> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        private ObservableCollection<ISelectable> _items = new();

        public override ISelectable GetResult()
        {
            return Items.FirstOrDefault(x => x.IsSelected);
        }

        /// <summary>
        /// Call this before any tap, because it wires each item's tap to selection. If several
        /// items arrive selected, the last one's text is the one recorded.
        /// </summary>
        public void Init(SingleSelectionPopupConfig config)
        {
            _canBeNull = config.CanBeNull;
            foreach (var item in config.Items)
            {
                item.TapCommand = SelectItemCommand;

                if (item.IsSelected)
                {
                    _originalSelection = item.Text;
                }
            }

            Items = new ObservableCollection<ISelectable>(config.Items);
            OnPropertyChanged(nameof(IsModified));
        }

        private bool _canBeNull;

        private ICommand SelectItemCommand => CommandHelper.Create<ISelectable>(OnSelectItem);

        public ICommand ResetCommand => CommandHelper.Create(OnReset);

        private void OnSelectItem(ISelectable item)
        {
            if (item == null)
            {
                return;
            }

            // When a selection is required, tapping the current item is ignored, so the popup
            // can't end with nothing selected.
            if (!_canBeNull && item.IsSelected)
            {
                return;
            }

            item.IsSelected = !item.IsSelected;

            // Other items are matched by Text, so an item with the same text as the tapped one
            // keeps its state.
            foreach (var selectable in Items.Where(x => x.Text != item.Text))
            {
                selectable.IsSelected = false;
            }

            OnPropertyChanged(nameof(IsModified));
            // Every tap that changes the selection confirms at once, so Parent must already be
            // set.
            Parent.ConfirmCommand.Execute(null);
        }

        private void OnReset()
        {
            // Clearing the selection only applies when an empty result is allowed.
            if (!_canBeNull)
            {
                return;
            }

            foreach (var selectable in Items)
            {
                selectable.IsSelected = false;
            }

            OnPropertyChanged(nameof(IsModified));
            Parent.ConfirmCommand.Execute(null);
        }

        private bool HasModification()
        {
            bool hasModification = false;
            
            if (Items.Any())
            {
                // Example: original "Nap" and nothing selected now gives "" against "Nap", so this
                // is modified. An empty Items list always reports false.
                hasModification = !string.Equals(Items.FirstOrDefault(x => x.IsSelected)?.Text ?? string.Empty, _originalSelection);
            }
            
            return hasModification;
        }
        
        public override bool IsModified => HasModification();
    }
}
