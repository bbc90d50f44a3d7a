// Stands in for DevExpress' DXCollectionView: a list view showing one templated view per item of
// ItemsSource (a DataTemplateSelector works too), with drag-and-drop reordering. Drawn here as a
// StackLayout filled by BindableLayout, which follows changes of the source collection.
using System.Collections;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.CollectionView;

public class DXCollectionView : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DXCollectionView),
            propertyChanged: (bindable, _, value) => BindableLayout.SetItemsSource(((DXCollectionView)bindable)._items, (IEnumerable)value));

    public static readonly BindableProperty ItemTemplateProperty =
        BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(DXCollectionView),
            propertyChanged: (bindable, _, value) => ((DXCollectionView)bindable).SetTemplate((DataTemplate)value));

    public static readonly BindableProperty ItemSpacingProperty =
        BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(DXCollectionView), 0d,
            propertyChanged: (bindable, _, value) => ((DXCollectionView)bindable)._items.Spacing = (double)value);

    public static readonly BindableProperty AllowDragDropItemsProperty =
        BindableProperty.Create(nameof(AllowDragDropItems), typeof(bool), typeof(DXCollectionView), false);

    readonly StackLayout _items = new StackLayout { Spacing = 0 };

    public DXCollectionView()
    {
        Content = new ScrollView { Content = _items };
    }

    /// <summary>
    /// Raised after the user has dropped a dragged item at its new place in ItemsSource.
    /// </summary>
    public event EventHandler<CompleteItemDragDropEventArgs> CompleteItemDragDrop;

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public DataTemplate ItemTemplate
    {
        get => (DataTemplate)GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    public double ItemSpacing
    {
        get => (double)GetValue(ItemSpacingProperty);
        set => SetValue(ItemSpacingProperty, value);
    }

    public bool AllowDragDropItems
    {
        get => (bool)GetValue(AllowDragDropItemsProperty);
        set => SetValue(AllowDragDropItemsProperty, value);
    }

    /// <summary>
    /// What a user's drag does: moves the item at sourceIndex of ItemsSource to targetIndex, then
    /// raises CompleteItemDragDrop. Does nothing unless dragging is allowed and the source is a list.
    /// </summary>
    public void DragItem(int sourceIndex, int targetIndex)
    {
        if (!AllowDragDropItems || !IsEnabled || ItemsSource is not IList list || sourceIndex == targetIndex)
            return;

        var item = list[sourceIndex];
        list.RemoveAt(sourceIndex);
        list.Insert(targetIndex, item);
        CompleteItemDragDrop?.Invoke(this, new CompleteItemDragDropEventArgs());
    }

    void SetTemplate(DataTemplate template)
    {
        if (template is DataTemplateSelector selector)
        {
            BindableLayout.SetItemTemplate(_items, null);
            BindableLayout.SetItemTemplateSelector(_items, selector);
        }
        else
        {
            BindableLayout.SetItemTemplateSelector(_items, null);
            BindableLayout.SetItemTemplate(_items, template);
        }
    }
}

public class CompleteItemDragDropEventArgs : EventArgs
{
}
