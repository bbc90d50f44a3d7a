/*
 * A popup view model lets the user toggle items from a supplied list, optionally capped at a
 * maximum number of selected items, and returns the selected items as its result. InitData must
 * run first: it points each item's tap at the selection handler, records the texts of the items
 * already selected and stores the cap. Each toggle or clear raises a change for IsModified, which
 * compares the current selected texts with that recorded snapshot. Each selected item holds an
 * integer Tag that records the order in which it was selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Features.Popups.Common
{
    public sealed class MultiSelectionPopupViewModel : PopupViewModelBase<SelectableReadonlyCollection>
    {
        #region fields

        /// <summary>
        /// Texts of the items selected at InitData, sorted; HasModification compares against this
        /// baseline.
        /// </summary>
        private string[] _originalSelection = Array.Empty<string>();
        private ObservableCollection<ISelectable> _items = new ObservableCollection<ISelectable>();
        /// <summary>
        /// Null means there is no cap on selections.
        /// </summary>
        private int? _maxSelectedItems;

        #endregion

        #region commands

        /// <summary>
        /// CommandHelper.Create is called on every read of this property.
        /// </summary>
        private ICommand SelectItemCommand => CommandHelper.Create<ISelectable>(OnSelectItem);

        private ICommand ClearCommand => CommandHelper.Create(OnClear);

        #endregion

        #region methods

        /// <summary>
        /// Items come back in list order, not in the order their Tag values record.
        /// </summary>
        public override SelectableReadonlyCollection GetResult() =>
            new SelectableReadonlyCollection(Items.Where(x => x.IsSelected).ToArray());

        public void InitData([NotNull] MultiSelectionPopupConfig config)
        {
            var selection = new List<string>();
            foreach (var item in config.Items)
            {
                item.TapCommand = SelectItemCommand;
                if (item.IsSelected)
                    selection.Add(item.Text);
            }

            Items = new ObservableCollection<ISelectable>(config.Items);
            _originalSelection = selection.OrderBy(x => x).ToArray();
            _maxSelectedItems = config.MaxSelectedItems;
        }

        private void OnSelectItem(ISelectable? item)
        {
            if (item == null)
                return;

            var canBeModified = true;
            // The cap only blocks new selections; deselecting is always allowed. With a cap of 2
            // and two items selected, tapping a third item changes nothing.
            if (!item.IsSelected && _maxSelectedItems.HasValue)
            {
                var count = Items.Count(x => x.IsSelected);
                if (count >= _maxSelectedItems.Value)
                    canBeModified = false;
            }

            if (canBeModified)
            {
                // A new selection gets a Tag one above the highest current Tag: with Tags 0 and 2
                // present, the new item gets 3.
                item.IsSelected = !item.IsSelected;
                if (!item.IsSelected)
                    item.Tag = null;
                else
                    item.Tag = GetMaxSelectionIndex() + 1;
            }

            // Raised even when the cap refused the tap.
            OnPropertyChanged(nameof(IsModified));
        }

        private int GetMaxSelectionIndex()
        {
            var indexes = Items.Where(x => x.Tag is int).Select(x => x.Tag).OfType<int>().ToList();
            // Prepending -1 keeps Max from throwing on an empty list and makes the first Tag 0.
            return indexes.Prepend(-1).Max();
        }

        private void OnClear()
        {
            foreach (var item in Items)
            {
                item.IsSelected = false;
                item.Tag = null;
            }

            OnPropertyChanged(nameof(IsModified));
        }

        #endregion

        #region properties

        public ObservableCollection<ISelectable> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        private bool HasModification()
        {
            var result = false;
            // An empty list always reports no modification.
            if (Items.Any())
            {
                var selection = Items.Where(x => x.IsSelected)
                    .OrderBy(x => x.Text)
                    .Select(x => x.Text)
                    .ToList();
                // When the counts match, any current text missing from the baseline marks a
                // change.
                if (_originalSelection.Length == selection.Count)
                {
                    foreach (var item in selection)
                    {
                        result = !_originalSelection.Contains(item);
                        if (result)
                            break;
                    }
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Recomputed on every read; nothing is cached.
        /// </summary>
        public override bool IsModified => HasModification();

        #endregion
    }
}
