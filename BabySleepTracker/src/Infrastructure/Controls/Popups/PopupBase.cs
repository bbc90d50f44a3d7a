/*
 * Provides a base for popup pages that dim the screen behind them and can be closed by tapping
 * that dimmed background. The constructor sends background taps to DismissCommand, whose OnDismiss
 * removes this page from PopupNavigation; subclasses may override OnDismiss. Subclasses pass their
 * root layout to SetContentAppearance, which makes it a full-width sheet anchored to the bottom on
 * phones and a narrower card on other devices.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Controls.Renderers;
using BabySleepTracker.Infrastructure.Helpers;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Popups
{
    public abstract class PopupBase : PopupPage, IPopup
    {
        protected bool IsConfirmedOrDismissed;

        protected PopupBase()
        {
            CloseWhenBackgroundIsClicked = true;
            // Background taps run DismissCommand, so an override of OnDismiss also runs on them.
            BackgroundClickedCommand = DismissCommand;
            BackgroundColor = Color.Black.MultiplyAlpha(0.5);
            Animation = GetAnimation();
        }

        /// <summary>
        /// Each read of this property builds a new command that wraps OnDismiss.
        /// </summary>
        public ICommand DismissCommand => CommandHelper.Create(new Func<Task>(OnDismiss));

        protected virtual async Task OnDismiss()
        {
            await PopupNavigation.Instance.RemovePageAsync(this);
        }

        /// <summary>
        /// Margin gets the page padding and Padding gets the inner spacing. Frames get their radius
        /// through their own property, and any other layout gets it through CornerRadiusEffect.
        /// </summary>
        protected void SetContentAppearance(Layout ctrl)
        {
            ctrl.WidthRequest = GetContainerWidth();
            ctrl.VerticalOptions = GetVerticalOptions();
            ctrl.HorizontalOptions = GetHorizontalOptions();
            ctrl.Padding = GetContainerPadding();
            ctrl.Margin = GetPagePadding();
            if (ctrl is CustomFrame customFrame)
                customFrame.CornerRadius = new CornerRadius(16);
            else if (ctrl is Frame frame)
                frame.CornerRadius = 16;
            else
                CornerRadiusEffect.SetCornerRadius(ctrl, GetCornerRadius());
        }

        static IPopupAnimation GetAnimation()
        {
            return DeviceHelper.IsPhone ? new FadeAnimation() : new FadeAnimation();
        }

        /// <summary>
        /// -1 leaves WidthRequest unset so the phone layout can fill. On a 768-wide portrait screen
        /// the width is 768 / 3 * 2 = 512, and on a 1024-wide landscape screen it is 1024 / 2 =
        /// 512.
        /// </summary>
        static double GetContainerWidth()
        {
            if (DeviceHelper.IsPhone)
                return -1;

            return DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait
                ? Device.Info.ScaledScreenSize.Width / 3 * 2
                : Device.Info.ScaledScreenSize.Width / 2;
        }

        protected virtual LayoutOptions GetVerticalOptions()
        {
            return DeviceHelper.IsPhone
                ? LayoutOptions.End
                : DeviceHelper.OnPlatform(LayoutOptions.Center, LayoutOptions.End);
        }

        static LayoutOptions GetHorizontalOptions()
        {
            return DeviceHelper.IsPhone ? LayoutOptions.Fill : LayoutOptions.Center;
        }

        static Thickness GetContainerPadding()
        {
            return DeviceHelper.IsPhone ? new Thickness(16, 16, 16, 16) : new Thickness(16);
        }

        static CornerRadius GetCornerRadius()
        {
            return new CornerRadius(16);
        }

        /// <summary>
        /// Used as the content margin, which on phones is 8 on each side and 24 at the top.
        /// </summary>
        static Thickness GetPagePadding()
        {
            return DeviceHelper.IsPhone ? new Thickness(8, 24, 8, 8) : DeviceHelper.OnPlatform(new Thickness(0, 64), new Thickness(0, 0, 0, 32));
        }
    }
}
