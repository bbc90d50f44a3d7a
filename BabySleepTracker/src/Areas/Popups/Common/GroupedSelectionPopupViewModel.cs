/*
 * Shows groups of selectable items in a popup and returns the selected items as its result.
 * InitData must run first: it attaches the tap commands to the supplied groups and items and
 * records which texts are selected at that moment. Tapping an item flips its selection, while
 * tapping a group clears that group. Either tap then raises a change for IsModified, which
 * compares the current selected texts with the recorded ones.
 */
using BabySleepTracker.Areas.Popups.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Core.Interfaces;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.Popups.Common;

public sealed class GroupedSelectionPopupViewModel : PopupViewModelBase<SelectableReadonlyCollection>
{
    private string[] _originalSelection = Array.Empty<string>();
    private ObservableCollection<ISelectableGroup> _items = new();

    public GroupedSelectionPopupViewModel()
    {
    }

    public override SelectableReadonlyCollection? GetResult()
    {
        // Flattens every group and keeps only the selected items, in group order.
        return new SelectableReadonlyCollection(Items.SelectMany(x => x.Items).Where(x => x.IsSelected).ToArray());
    }

    public void InitData(IReadOnlyCollection<ISelectableGroup> itemsToSelection)
    {
        var selectedText = new List<string>();
        foreach (var group in itemsToSelection)
        {
            group.TapCommand = ClearGroupCommand;
            foreach (var item in group.Items)
            {
                // Item taps come back through OnSelectItem, so every toggle also raises the
                // IsModified change.
                item.TapCommand = SelectItemCommand;
                if (item.IsSelected)
                {
                    selectedText.Add(item.Text);
                }
            }
        }

        Items = new ObservableCollection<ISelectableGroup>(itemsToSelection);
        // Sorted starting selection by text, used as the baseline in HasModification.
        _originalSelection = selectedText.OrderBy(x => x).ToArray();
    }

    private ICommand SelectItemCommand => CommandHelper.Create<ISelectable?>(OnSelectItem);

    private ICommand ClearGroupCommand => CommandHelper.Create<ISelectableGroup?>(OnClearGroup);

    private void OnSelectItem(ISelectable? item)
    {
        if (item == null)
        {
            return;
        }

        item.IsSelected = !item.IsSelected;

        // IsModified has no backing field, so bindings only refresh when told here.
        OnPropertyChanged(nameof(IsModified));
    }

    private void OnClearGroup(ISelectableGroup? item)
    {
        if (item == null)
        {
            return;
        }

        foreach (var groupItem in item.Items)
        {
            groupItem.IsSelected = false;
        }

        OnPropertyChanged(nameof(IsModified));
    }

    public ObservableCollection<ISelectableGroup> Items
    {
        get => _items;
        private set => SetProperty(ref _items, value);
    }

    /// <summary>
    /// Compares selected texts, not item identity. Example: start {a, b}, now {a, c}: the counts
    /// match but c is missing from the baseline, so true. Start {a}, now {a, b}: the counts differ,
    /// so true.
    /// </summary>
    private bool HasModification()
    {
        var hasModification = false;
        // With no groups, this reports unmodified.
        if (Items.Any())
        {
            var items = Items.SelectMany(x => x.Items)
                .Where(x => x.IsSelected)
                .OrderBy(x => x.Text)
                .Select(x => x.Text)
                .ToList();

            if (_originalSelection.Length == items.Count)
            {
                foreach (var item in items)
                {
                    hasModification = !_originalSelection.Contains(item);
                    if (hasModification)
                    {
                        break;
                    }
                }
            }
            else
            {
                hasModification = true;
            }
        }

        return hasModification;
    }

    /// <summary>
    /// Recomputed on every read.
    /// </summary>
    public override bool IsModified => HasModification();
}
