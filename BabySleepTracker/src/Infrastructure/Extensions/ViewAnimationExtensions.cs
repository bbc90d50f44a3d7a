using System.Threading.Tasks;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class ViewAnimationExtensions
    {
        /// <summary>
        /// Fades the element's background from its current colour to the given one over length
        /// milliseconds; the task gives true when the animation was cut short.
        /// </summary>
        public static Task<bool> ColorTo(this VisualElement element, Color color, uint length)
        {
            var from = element.BackgroundColor.IsDefault ? Color.Transparent : element.BackgroundColor;
            var completion = new TaskCompletionSource<bool>();

            element.Animate(nameof(ColorTo),
                t => element.BackgroundColor = new Color(
                    from.R + (color.R - from.R) * t,
                    from.G + (color.G - from.G) * t,
                    from.B + (color.B - from.B) * t,
                    from.A + (color.A - from.A) * t),
                16, length, Easing.Linear, (_, cancelled) => completion.SetResult(cancelled));

            return completion.Task;
        }
    }
}
