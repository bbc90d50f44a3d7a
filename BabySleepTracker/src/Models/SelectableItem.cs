/*
 * Models items for selectable lists and context menus. The base class holds the display text plus
 * bindable selection and position flags (index, first, last, single), which raise change
 * notifications. The generic subclass adds a read-only id, and the context-menu variant marks
 * destructive entries. Tag and TapCommand are plain properties that raise no notifications.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Models.Common;

namespace BabySleepTracker.Models;

public class SelectableItem<T> : SelectableItem, ISelectable<T>
{
	public SelectableItem(T id, string text, bool isSelected = false)
		: base(text, isSelected)
		=> Id = id;

	public T Id { get; }
}

public class SelectableItem : NotifyObject, ISelectable
{
	private bool _isSelected;
	private int _index;
	private bool _isFirst;
	private bool _isLast;
	private bool _isSingle;

	public string Text { get; }

	public object Tag { get; set; }

	public virtual bool IsSelected
	{
		get => _isSelected;
		set => SetProperty(ref _isSelected, value);
	}

	public ICommand TapCommand { get; set; }

	public int Index
	{
		get => _index;
		set => SetProperty(ref _index, value);
	}

	public bool IsFirst
	{
		get => _isFirst;
		set => SetProperty(ref _isFirst, value);
	}

	public bool IsLast
	{
		get => _isLast;
		set => SetProperty(ref _isLast, value);
	}

	public bool IsSingle
	{
		get => _isSingle;
		set => SetProperty(ref _isSingle, value);
	}

	public SelectableItem(string text, bool isSelected = false)
	{
		Text = text;
		// This goes through the property setter, but no handler can be attached yet, so no change
		// notification reaches anyone.
		IsSelected = isSelected;
	}
}

public sealed class ContextMenuSelectableItem : SelectableItem, IContextMenuItem
{
	public ContextMenuSelectableItem(string text, bool isDestruction = false)
		: base(text)
		=> IsDestruction = isDestruction;

	public bool IsDestruction { get; set; }
}
