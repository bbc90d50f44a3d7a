// Stand-in for Rg.Plugins.Popup's PopupNavigation: keeps the stack of open popup pages, parents
// them to the application, sends them Appearing/Disappearing and runs their animations. Pushed and
// Popped let a host follow the stack (the top popup is the last item of PopupStack).
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services;

public sealed class PopupNavigationEventArgs : EventArgs
{
    public PopupNavigationEventArgs(PopupPage page) => Page = page;

    public PopupPage Page { get; }
}

public sealed class PopupNavigation
{
    readonly List<PopupPage> _stack = new();

    public static PopupNavigation Instance { get; } = new();

    public event EventHandler<PopupNavigationEventArgs> Pushed;

    public event EventHandler<PopupNavigationEventArgs> Popped;

    public IReadOnlyList<PopupPage> PopupStack
    {
        get
        {
            lock (_stack)
                return _stack.ToArray();
        }
    }

    /// <summary>
    /// Runs on the main thread, so it may be called from any thread.
    /// </summary>
    public Task PushAsync(PopupPage page, bool animate = true) => Device.InvokeOnMainThreadAsync(async () =>
    {
        lock (_stack)
        {
            if (_stack.Contains(page))
                throw new InvalidOperationException("The popup page is already on the popup stack.");
            _stack.Add(page);
        }

        page.Parent = Application.Current;
        var animation = animate ? page.Animation : null;
        animation?.Preparing(page.Content, page);
        page.SendAppearing();
        Pushed?.Invoke(this, new PopupNavigationEventArgs(page));

        if (animation != null)
            await animation.Appearing(page.Content, page);
    });

    public Task PopAsync(bool animate = true)
    {
        var top = PopupStack.LastOrDefault()
                  ?? throw new InvalidOperationException("The popup stack is empty.");
        return RemovePageAsync(top, animate);
    }

    /// <summary>
    /// A page that is no longer on the stack (closed by another path already) is left alone.
    /// </summary>
    public Task RemovePageAsync(PopupPage page, bool animate = true) => Device.InvokeOnMainThreadAsync(async () =>
    {
        lock (_stack)
        {
            if (!_stack.Remove(page))
                return;
        }

        var animation = animate ? page.Animation : null;
        if (animation != null)
            await animation.Disappearing(page.Content, page);

        page.SendDisappearing();
        animation?.Disposing(page.Content, page);
        page.Parent = null;
        Popped?.Invoke(this, new PopupNavigationEventArgs(page));
    });
}
