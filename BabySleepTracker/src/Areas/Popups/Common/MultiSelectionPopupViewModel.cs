/*
 * A popup view model that lets the user toggle items in a list, optionally capped at a maximum
 * count; GetResult wraps the currently selected items. InitData must run first: it points each
 * item's tap at the selection command, records the sorted texts of preselected items and stores
 * the cap. Each accepted selection numbers the item in Tag by selection order, and IsModified
 * compares the selected texts against the recorded ones, with a change notification after every
 * tap or clear.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Areas.Popups.Common
{
    public sealed class MultiSelectionPopupViewModel : PopupViewModelBase<SelectableReadonlyCollection>
    {
        public override SelectableReadonlyCollection GetResult()
        {
            return new SelectableReadonlyCollection(Items.Where(x => x.IsSelected).ToArray());
        }

        private int? _maxSelectedItems;

        public void InitData(MultiSelectionPopupConfig config)
        {
            var preSelectedItems = new List<string>();

            foreach (var item in config.Items)
            {
                item.TapCommand = SelectItemCommand;

                if (item.IsSelected)
                    preSelectedItems.Add(item.Text);
            }

            Items = new ObservableCollection<ISelectable>(config.Items);
            // Texts rather than item references are kept, so modification is later judged by text
            // alone.
            _originalSelection = preSelectedItems.OrderBy(x => x).ToArray();
            _maxSelectedItems = config.MaxSelectedItems;
        }

        private ICommand SelectItemCommand => CommandHelper.Create<ISelectable>(OnSelectItem);

        private ICommand ClearCommand => CommandHelper.Create(OnClear);

        private void OnSelectItem(ISelectable item)
        {
            if (item is null)
                return;

            var isValid = true;

            // Only a new selection is checked against the cap; with a cap of 2 and two items
            // selected, a third tap is ignored while deselecting still works.
            if (item.IsSelected == false && _maxSelectedItems.HasValue)
            {
                var selectedItemCount = Items.Count(x => x.IsSelected);

                if (selectedItemCount >= _maxSelectedItems.Value)
                    isValid = false;
            }

            if (isValid)
            {
                item.IsSelected = !item.IsSelected;

                if (!item.IsSelected)
                {
                    item.Tag = null;
                }
                else
                {
                    var maxSelectionIndex = GetMaxSelectionIndex();
                    // Tag records selection order: the first selected item gets 0, the next 1, and
                    // so on from the highest existing tag.
                    item.Tag = maxSelectionIndex + 1;
                }
            }

            // Raised even when the tap was rejected by the cap.
            OnPropertyChanged(nameof(IsModified));
        }

        private int GetMaxSelectionIndex()
        {
            // Prepend(-1) keeps Max from throwing when no item carries a tag, yielding -1.
            return Items.Where(x => x.Tag is int).Select(x => x.Tag).OfType<int>().ToList().Prepend(-1).Max();
        }

        private void OnClear()
        {
            foreach (var item in Items)
            {
                // Both flag and order tag are reset so later numbering restarts at 0.
                item.IsSelected = false;
                item.Tag = null;
            }

            OnPropertyChanged(nameof(IsModified));
        }

        private string[] _originalSelection = Array.Empty<string>();

        private ObservableCollection<ISelectable> _items = new ObservableCollection<ISelectable>();

        public ObservableCollection<ISelectable> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        private bool HasModification()
        {
            var hasModification = false;

            // An empty list always reports no modification.
            if (Items.Any())
            {
                var currentSelection = Items.Where(x => x.IsSelected).OrderBy(x => x.Text).Select(x => x.Text).ToList();

                // With equal counts, any current text missing from the original marks a change;
                // original A,B versus current A,C stops at C.
                if (_originalSelection.Length == currentSelection.Count)
                {
                    foreach (var currentSelected in currentSelection)
                    {
                        hasModification = !_originalSelection.Contains(currentSelected);

                        if (hasModification)
                            break;
                    }
                }
                else
                {
                    hasModification = true;
                }
            }

            return hasModification;
        }

        public override bool IsModified => HasModification();
    }
}
