// Stands in for Xamarin.CommunityToolkit's ObservableRangeCollection<T>: an ObservableCollection
// that adds, removes or replaces many items with a single change notification.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Xamarin.CommunityToolkit.ObjectModel;

public class ObservableRangeCollection<T> : ObservableCollection<T>
{
    public ObservableRangeCollection()
    {
    }

    public ObservableRangeCollection(IEnumerable<T> collection)
        : base(collection)
    {
    }

    /// <summary>
    /// Appends the items. Add mode reports them as one Add at their start index, Reset mode as a reset.
    /// </summary>
    public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
    {
        CheckReentrancy();
        var added = collection.ToList();
        if (added.Count == 0)
            return;

        var startIndex = Count;
        foreach (var item in added)
            Items.Add(item);

        if (notificationMode == NotifyCollectionChangedAction.Add)
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, startIndex));
        else
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Removes each given item that is in the collection, then reports one reset.
    /// </summary>
    public void RemoveRange(IEnumerable<T> collection)
    {
        CheckReentrancy();
        var removed = false;
        foreach (var item in collection.ToList())
            removed |= Items.Remove(item);

        if (removed)
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Clears the collection and fills it with the given items, reporting one reset.
    /// </summary>
    public void ReplaceRange(IEnumerable<T> collection)
    {
        CheckReentrancy();
        var items = collection.ToList();
        Items.Clear();
        foreach (var item in items)
            Items.Add(item);

        RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    void RaiseChanged(NotifyCollectionChangedEventArgs args)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(args);
    }
}
