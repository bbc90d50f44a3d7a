/*
 * Stand-in for the phone's screen: reads the page that is shown the way the renderers would draw
 * it (titles, texts, inputs, toolbar items, tabs, list items made from their templates) and notes
 * what can be tapped or typed into, so that the host can print the screen and act on it.
 */
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BabySleepTracker.Host;

/// <summary>A text on screen and what a tap on it does (null when it is disabled or does nothing).</summary>
public sealed record TapTarget(string Text, Element Element, Action Tap);

/// <summary>An input on screen and the names it goes by (its placeholder, title or the label before it).</summary>
public sealed record FieldTarget(string Name, Element Input);

public sealed class ScreenReader
{
    // The views made for list items, kept per list like a renderer keeps its cells.
    private static readonly ConditionalWeakTable<Element, Dictionary<object, (DataTemplate Template, View View)>> ItemViews = new();

    private readonly List<string> _lines = new();
    private readonly List<TapTarget> _taps = new();
    private readonly List<FieldTarget> _fields = new();
    private List<string> _itemTexts;
    private string _lastLabel = string.Empty;

    public IReadOnlyList<string> Lines => _lines;
    public IReadOnlyList<TapTarget> Taps => _taps;
    public IReadOnlyList<FieldTarget> Fields => _fields;

    /// <summary>Reads the shown page, or the top popup over it.</summary>
    public static ScreenReader Read(Application app, IReadOnlyList<Page> popups)
    {
        var reader = new ScreenReader();
        var root = app?.MainPage;
        if (root == null)
        {
            reader._lines.Add("(no page)");
            return reader;
        }

        var modal = root.Navigation.ModalStack.LastOrDefault();
        var leaf = PageChain(modal ?? root).Last();
        if (popups.Count > 0)
        {
            var popup = popups[^1];
            reader._lines.Add($"popup: {popup.GetType().Name} over {leaf.GetType().Name}");
            reader.Walk(popup);
            return reader;
        }

        reader._lines.Add($"page: {leaf.GetType().Name}" + (string.IsNullOrEmpty(leaf.Title) ? "" : $" \"{leaf.Title}\""));
        foreach (var page in PageChain(modal ?? root))
        {
            reader.ReadBars(page);
        }

        if (Shell.GetTitleView(leaf) is View shellTitle)
        {
            reader.Walk(shellTitle);
        }
        else if (NavigationPage.GetTitleView(leaf) is View navigationTitle)
        {
            reader.Walk(navigationTitle);
        }

        reader.Walk(leaf);
        return reader;
    }

    /// <summary>
    /// The page and the pages it shows inside (Shell, navigation and tabbed pages), outermost
    /// first. Shell pages made from a template are created here, as the Shell renderer would.
    /// </summary>
    public static IEnumerable<Page> PageChain(Page page)
    {
        while (page != null)
        {
            yield return page;
            if (page is Shell shell && shell.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content)
            {
                content.GetOrCreateContent();
            }

            page = page switch
            {
                FlyoutPage flyout => flyout.Detail,
                IPageContainer<Page> container => container.CurrentPage,
                _ => null
            };
        }
    }

    /// <summary>The tab bar and toolbar items that a page adds to the screen.</summary>
    private void ReadBars(Page page)
    {
        if (page is Shell shell && shell.CurrentItem is ShellItem item)
        {
            var tabs = item.Items.Where(t => t.IsVisible).ToList();
            if (tabs.Count > 1)
            {
                _lines.Add("tabs: " + string.Join(" | ", tabs.Select(t => t == item.CurrentItem ? $"[{t.Title}]" : t.Title)));
                foreach (var tab in tabs)
                {
                    _taps.Add(new TapTarget(tab.Title, tab, () =>
                    {
                        if (((IShellItemController)item).ProposeSection(tab, true))
                        {
                            item.CurrentItem = tab;
                        }
                    }));
                }
            }
        }
        else if (page is TabbedPage tabbed)
        {
            _lines.Add("tabs: " + string.Join(" | ", tabbed.Children.Select(p => p == tabbed.CurrentPage ? $"[{p.Title}]" : p.Title)));
            foreach (var child in tabbed.Children)
            {
                _taps.Add(new TapTarget(child.Title, child, () => tabbed.CurrentPage = child));
            }
        }

        var toolbar = page.ToolbarItems.Where(t => !string.IsNullOrEmpty(t.Text) || t.IconImageSource != null).ToList();
        if (toolbar.Count > 0)
        {
            var texts = toolbar.Select(t => string.IsNullOrEmpty(t.Text) ? ImageName(t.IconImageSource) : t.Text).ToList();
            _lines.Add("toolbar: " + string.Join(" | ", texts));
            for (var i = 0; i < toolbar.Count; i++)
            {
                var toolbarItem = toolbar[i];
                _taps.Add(new TapTarget(texts[i], toolbarItem,
                    toolbarItem.IsEnabled ? () => ((IMenuItemController)toolbarItem).Activate() : null));
            }
        }
    }

    private void Walk(Element element)
    {
        if (element is VisualElement { IsVisible: false })
        {
            return;
        }

        switch (element)
        {
            case Label label:
                var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                if (!string.IsNullOrWhiteSpace(text))
                {
                    _lastLabel = text.Trim();
                    Show("label", _lastLabel, label);
                }

                return;
            case Button button:
                Show("button", string.IsNullOrEmpty(button.Text) ? ColorName(button.BackgroundColor) : button.Text, button);
                return;
            case View swatch when !((IElementController)swatch).LogicalChildren.Any() && CommandOf(swatch) != null:
                // A tappable view without text or content (a colour swatch) shows its colour.
                Show("button", ColorName(swatch.BackgroundColor), swatch);
                return;
            case ImageButton imageButton:
                Show("button", ImageName(imageButton.Source), imageButton);
                return;
            case Image image when FindTap(image) != null:
                // An image inside a tappable control (an icon button) shows its file name.
                Show("button", ImageName(image.Source), image);
                return;
            case InputView input:
                var placeholder = input.Placeholder;
                var name = string.IsNullOrEmpty(placeholder) ? _lastLabel : placeholder;
                AddField(name, input);
                Show(input is Editor ? "editor" : "entry", $"{name}: \"{input.Text}\"", null);
                return;
            case Picker picker:
                AddField(picker.Title, picker);
                Show("picker", $"{Caption(picker.Title)}: {picker.SelectedItem}", null);
                return;
            case DatePicker datePicker:
                AddField(null, datePicker);
                Show("date", $"{_lastLabel}: {datePicker.Date.ToString(datePicker.Format ?? "d", CultureInfo.CurrentCulture)}", null);
                return;
            case TimePicker timePicker:
                AddField(null, timePicker);
                Show("time", $"{_lastLabel}: {DateTime.Today.Add(timePicker.Time).ToString(timePicker.Format ?? "t", CultureInfo.CurrentCulture)}", null);
                return;
            case Switch toggle:
                Show("switch", $"{_lastLabel}: {(toggle.IsToggled ? "on" : "off")}", null);
                AddToggle(toggle, () => toggle.IsToggled = !toggle.IsToggled);
                return;
            case CheckBox checkBox:
                Show("check", $"{_lastLabel}: {(checkBox.IsChecked ? "[x]" : "[ ]")}", null);
                AddToggle(checkBox, () => checkBox.IsChecked = !checkBox.IsChecked);
                return;
            case ListView listView:
                WalkListView(listView);
                return;
            case BabySleepTracker.Infrastructure.Controls.Ads.AdvBannerBase:
                // The ad service has no stand-in ads: the slot the page keeps for its banner stays empty.
                Show("ad", "(empty slot)", null);
                return;
        }

        if (element is View view && ItemsOf(view) is { } items)
        {
            WalkItems(view, items.Source, items.Template);
            return;
        }

        foreach (var child in ((IElementController)element).LogicalChildren.ToList())
        {
            Walk(child);
        }
    }

    private void Show(string kind, string text, Element tappable)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return;
        }

        text = text.Trim();
        if (_itemTexts != null)
        {
            _itemTexts.Add(text);
        }
        else
        {
            _lines.Add($"{kind}: {text}");
        }

        if (tappable != null)
        {
            _taps.Add(new TapTarget(text, tappable, FindTap(tappable)));
        }
    }

    private void AddField(string name, Element input)
    {
        _fields.Add(new FieldTarget(string.IsNullOrEmpty(name) ? _lastLabel : name, input));
        if (!string.IsNullOrEmpty(name) && name != _lastLabel)
        {
            _fields.Add(new FieldTarget(_lastLabel, input));
        }
    }

    private void AddToggle(VisualElement toggle, Action flip)
    {
        if (!toggle.InputTransparent && !string.IsNullOrEmpty(_lastLabel))
        {
            _taps.Add(new TapTarget(_lastLabel, toggle, IsEnabled(toggle) ? flip : null));
        }
    }

    private string Caption(string title) => string.IsNullOrEmpty(title) ? _lastLabel : title;

    /// <summary>
    /// What a finger on this element sets off: the element itself if it is a button, else the
    /// nearest element around it that takes taps (a tap gesture or a control with a command),
    /// skipping what is input-transparent, as the touch would pass through it.
    /// </summary>
    private static Action FindTap(Element element)
    {
        for (var e = element; e != null && e is not Page; e = e.Parent)
        {
            if (e is not VisualElement visual || !TakesTouches(visual))
            {
                continue;
            }

            Action tap = e switch
            {
                Button button => button.SendClicked,
                ImageButton imageButton => imageButton.SendClicked,
                View v when v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is { } gesture =>
                    () => gesture.SendTapped(v),
                _ => CommandOf(e)
            };
            if (tap != null)
            {
                return IsEnabled(visual) ? tap : null;
            }
        }

        return null;
    }

    /// <summary>A control of the app that takes taps through a Command property of its own.</summary>
    private static Action CommandOf(Element element)
    {
        // A RefreshView's command is its pull-to-refresh, not a tap.
        if (element is RefreshView || Property(element, "Command") is not System.Windows.Input.ICommand command)
        {
            return null;
        }

        var parameter = Property(element, "CommandParameter");
        return () =>
        {
            if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        };
    }

    private static bool TakesTouches(VisualElement element)
    {
        if (element.InputTransparent)
        {
            return false;
        }

        for (var e = element.Parent; e != null; e = e.Parent)
        {
            if (e is Layout { InputTransparent: true, CascadeInputTransparent: true })
            {
                return false;
            }
        }

        return true;
    }

    private static bool IsEnabled(VisualElement element)
    {
        for (Element e = element; e != null; e = e.Parent)
        {
            if (e is VisualElement { IsEnabled: false })
            {
                return false;
            }
        }

        return true;
    }

    private void WalkListView(ListView listView)
    {
        var cells = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
        for (var i = 0; i < cells.Count; i++)
        {
            var index = i;
            var cell = cells[i];
            ReadItem(cell, () => listView.NotifyRowTapped(index, cell));
        }
    }

    /// <summary>Any list control (CollectionView, or one of the stand-ins) with ItemsSource and ItemTemplate.</summary>
    private static (IEnumerable Source, object Template)? ItemsOf(View view)
    {
        if (Property(view, "ItemsSource") is not IEnumerable source
            || view.GetType().GetProperties().All(p => p.Name != "ItemTemplate"))
        {
            return null;
        }

        return (source, Property(view, "ItemTemplate"));
    }

    private void WalkItems(View list, IEnumerable source, object template)
    {
        var items = source.Cast<object>().ToList();
        if (items.Count == 0)
        {
            var empty = Property(list, "EmptyView");
            if (empty is View emptyView)
            {
                emptyView.Parent ??= list;
                Walk(emptyView);
            }
            else if (empty != null)
            {
                Show("label", empty.ToString(), null);
            }

            return;
        }

        var cache = ItemViews.GetValue(list, _ => new Dictionary<object, (DataTemplate, View)>(ReferenceEqualityComparer.Instance));
        foreach (var item in items)
        {
            var itemTemplate = template is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : template as DataTemplate;
            if (itemTemplate == null)
            {
                _lines.Add($"item: {item}");
                continue;
            }

            var key = item ?? string.Empty;
            if (!cache.TryGetValue(key, out var made) || made.Template != itemTemplate)
            {
                var content = itemTemplate.CreateContent();
                var itemView = content as View ?? (content as ViewCell)?.View ?? new Label { Text = (content as TextCell)?.Text };
                itemView.BindingContext = item;
                itemView.Parent = list;
                made = (itemTemplate, itemView);
                cache[key] = made;
            }

            ReadItem(made.View, list is SelectableItemsView { SelectionMode: not SelectionMode.None } selectable
                ? () => selectable.SelectedItem = item
                : null);
        }

        foreach (var gone in cache.Keys.Except(items.Select(i => i ?? string.Empty), ReferenceEqualityComparer.Instance).ToList())
        {
            cache.Remove(gone);
        }
    }

    /// <summary>One line per list item with all its texts; a tap on its texts goes to what it holds, else to the row.</summary>
    private void ReadItem(Element item, Action rowTap)
    {
        var outer = _itemTexts;
        var firstTap = _taps.Count;
        _itemTexts = new List<string>();
        if (item is TextCell textCell)
        {
            foreach (var text in new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrWhiteSpace(t)))
            {
                _itemTexts.Add(text);
                _taps.Add(new TapTarget(text, item, null));
            }
        }
        else
        {
            Walk(item is ViewCell viewCell ? viewCell.View : item);
        }

        var texts = _itemTexts.Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
        _itemTexts = outer;
        if (outer != null)
        {
            outer.AddRange(texts);
        }
        else if (texts.Count > 0)
        {
            _lines.Add("item: " + string.Join(" | ", texts));
        }

        for (var i = firstTap; rowTap != null && i < _taps.Count; i++)
        {
            if (_taps[i].Tap == null)
            {
                _taps[i] = _taps[i] with { Tap = rowTap };
            }
        }
    }

    /// <summary>A property that controls of different makers share by name (the most derived one if hidden).</summary>
    private static object Property(object target, string name) =>
        target.GetType().GetProperties().FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0)?.GetValue(target);

    private static string ColorName(Color color) => $"[{color.ToHex()}]";

    private static string ImageName(ImageSource source) => source switch
    {
        FileImageSource file => $"[{Path.GetFileNameWithoutExtension(file.File)}]",
        FontImageSource font => $"[{font.Glyph}]",
        null => null,
        _ => "[image]"
    };
}
