// Stand-in for Rg.Plugins.Popup's animations: a page is hidden while it is prepared and shown
// when it appears; FadeAnimation fades the page in and out, MoveAnimation slides the content in
// from the side named by PositionIn and back out to it.
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations;

public abstract class BaseAnimation : IPopupAnimation
{
    public uint DurationIn { get; set; } = 200;

    public uint DurationOut { get; set; } = 200;

    public Easing EasingIn { get; set; } = Easing.Linear;

    public Easing EasingOut { get; set; } = Easing.Linear;

    public virtual void Preparing(View content, PopupPage page) => page.IsVisible = false;

    public virtual void Disposing(View content, PopupPage page)
    {
        page.IsVisible = true;
        page.Opacity = 1;
    }

    public abstract Task Appearing(View content, PopupPage page);

    public abstract Task Disappearing(View content, PopupPage page);

    protected void ShowPage(Page page) => page.IsVisible = true;

    /// <summary>
    /// The vertical distance that takes the content off the screen: its bottom edge.
    /// </summary>
    protected double GetTopOffset(View content, Page page) => content.Y + content.Height;

    /// <summary>
    /// The horizontal distance that takes the content off the screen: its right edge.
    /// </summary>
    protected double GetLeftOffset(View content, Page page) => content.X + content.Width;
}

public class FadeAnimation : BaseAnimation
{
    public override Task Appearing(View content, PopupPage page)
    {
        page.Opacity = 0;
        ShowPage(page);
        return page.FadeTo(1, DurationIn, EasingIn);
    }

    public override Task Disappearing(View content, PopupPage page) => page.FadeTo(0, DurationOut, EasingOut);
}

public class MoveAnimation : BaseAnimation
{
    public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Bottom;

    public override Task Appearing(View content, PopupPage page)
    {
        ShowPage(page);
        if (content == null)
            return Task.CompletedTask;

        (content.TranslationX, content.TranslationY) = GetShift(content, page);
        return content.TranslateTo(0, 0, DurationIn, EasingIn);
    }

    public override Task Disappearing(View content, PopupPage page)
    {
        if (content == null)
            return Task.CompletedTask;

        var (x, y) = GetShift(content, page);
        return content.TranslateTo(x, y, DurationOut, EasingOut);
    }

    public override void Disposing(View content, PopupPage page)
    {
        base.Disposing(content, page);
        if (content != null)
            content.TranslationX = content.TranslationY = 0;
    }

    (double X, double Y) GetShift(View content, Page page) => PositionIn switch
    {
        MoveAnimationOptions.Top => (0, -GetTopOffset(content, page)),
        MoveAnimationOptions.Bottom => (0, GetTopOffset(content, page)),
        MoveAnimationOptions.Left => (-GetLeftOffset(content, page), 0),
        _ => (GetLeftOffset(content, page), 0)
    };
}
