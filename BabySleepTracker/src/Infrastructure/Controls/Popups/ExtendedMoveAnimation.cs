/*
 * Extends the library's move animation so a popup also fades in. When there is content, the page
 * is made transparent and the content is shifted off to the side chosen by PositionIn. A fade and
 * a slide back to zero then run alongside the base appearing animation. The returned task
 * completes when all of them finish.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Popups
{
    internal class ExtendedMoveAnimation : MoveAnimation
    {
        public override Task Appearing(View content, PopupPage page)
        {
            var animations = new List<Task>
            {
                base.Appearing(content, page)
            };

            if (content != null)
            {
                // Opacity is zeroed before ShowPage so the content is not seen at its shifted
                // start.
                page.Opacity = 0;

                var topOffset = GetTopOffset(content, page);
                var leftOffset = GetLeftOffset(content, page);

                // Top gives TranslationY = -topOffset, so the content starts above its place and
                // slides down to 0; options with no case here leave the translation unchanged.
                switch (PositionIn)
                {
                    case Rg.Plugins.Popup.Enums.MoveAnimationOptions.Top:
                        content.TranslationY = -topOffset;
                        break;
                    case Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom:
                        content.TranslationY = topOffset;
                        break;
                    case Rg.Plugins.Popup.Enums.MoveAnimationOptions.Left:
                        content.TranslationX = -leftOffset;
                        break;
                    case Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right:
                        content.TranslationX = leftOffset;
                        break;
                }

                animations.Add(page.FadeTo(1, 100));

                animations.Add(content.TranslateTo(0, 0, DurationIn, EasingIn));
            }

            // This runs after the offsets are set, so the page is shown already displaced.
            ShowPage(page);

            return Task.WhenAll(animations);
        }
    }

}
