/*
 * Fades the background colour of a view to another colour over the given milliseconds; the task
 * ends when the animation does (true when it was cancelled).
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class ColorAnimationExtensions
    {
        public static Task<bool> ColorTo(this VisualElement element, Color toColor, uint length = 250, Easing? easing = null)
        {
            var fromColor = element.BackgroundColor;
            var result = new TaskCompletionSource<bool>();

            new Animation(t => element.BackgroundColor = Color.FromRgba(
                    fromColor.R + t * (toColor.R - fromColor.R),
                    fromColor.G + t * (toColor.G - fromColor.G),
                    fromColor.B + t * (toColor.B - fromColor.B),
                    fromColor.A + t * (toColor.A - fromColor.A)))
                .Commit(element, nameof(ColorTo), 16, length, easing, (_, cancelled) => result.TrySetResult(cancelled));

            return result.Task;
        }
    }
}
