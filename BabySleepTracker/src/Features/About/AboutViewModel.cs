/*
 * Backs an About screen with an app version label, a list of social links, and commands that open
 * a link, rate the app or start a support email. The constructor fills Socials through
 * InitSocials, which gives every social cell the private OpenLinkCommand. Every handler returns
 * early while the inherited InputTransparent flag is set, then wraps its await between
 * ShowAnimation and HideAnimation. OnOpenLink and OnRate hide the animation in finally, while
 * OnFeedback catches and logs errors from the email composer.
 */
using BabySleepTracker.Features.Advisers.List.ViewModels.Items;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace BabySleepTracker.Features.About
{
    public sealed class AboutViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Starts empty and is replaced in the constructor, so it holds items only when InitSocials
        /// adds them.
        /// </summary>
        private ObservableCollection<SocialCellItem> _socials = new ObservableCollection<SocialCellItem>();

        #endregion

        #region Constructors

        public AboutViewModel()
        {
            InitSocials();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each read of this expression-bodied property builds a new command through CommandHelper,
        /// so InitSocials, reading it once per item, gives every social cell its own command
        /// instance.
        /// </summary>
        private ICommand OpenLinkCommand => CommandHelper.Create<SocialCellItem>(OnOpenLink);

        public ICommand RateCommand => CommandHelper.Create(OnRate);

        public ICommand FeedbackCommand => CommandHelper.Create(OnFeedback);

        /// <summary>
        /// Opens the fixed Urls.CloudTipsLink through OpenLinkAsync rather than OnOpenLink, so
        /// there is no cell item and no null check on this path.
        /// </summary>
        public ICommand GoToCloudTipsCommand => CommandHelper.Create(() => OpenLinkAsync(Urls.CloudTipsLink));

        #endregion

        #region Public properties

        /// <summary>
        /// Rebuilt on every read as the localized label, a space, VersionTracking.CurrentVersion,
        /// then the store name in parentheses: label L, version V and store S give "L V (S)".
        /// </summary>
        public string AppVersion => LocalizedResources.AboutPage_Version
                                    + " "
                                    + VersionTracking.CurrentVersion
                                    + $" ({AppPreferences.StoreForPublish})";

        public ObservableCollection<SocialCellItem> Socials
        {
            get => _socials;
            // Private, so only InitSocials swaps in a new collection.
            private set => SetProperty(ref _socials, value);
        }

        #endregion

        #region Private members

        private async Task OnOpenLink(SocialCellItem item)
        {
            // A command fired without an item returns before the busy check and before any
            // animation.
            if (item is null)
                return;

            // Returns while InputTransparent is set, before any animation is shown.
            if (InputTransparent)
                return;

            // The animation covers the await below and is hidden once the launcher returns or throws.
            ShowAnimation();

            try
            {
                await Launcher.OpenAsync(item.Url);
            }
            finally
            {
                HideAnimation();
            }
        }

        private async Task OnRate()
        {
            if (InputTransparent)
                return;

            ShowAnimation();

            // As in OnOpenLink, finally hides the animation even when MarketplaceHelper.RateAsync
            // throws, and the exception still propagates to the command.
            try
            {
                await MarketplaceHelper.RateAsync();
            }
            finally
            {
                HideAnimation();
            }
        }

        private async Task OnFeedback()
        {
            if (InputTransparent)
                return;

            ShowAnimation();

            // The subject joins a fixed prefix, a platform tag from DeviceHelper.OnPlatform and
            // the current UTC time as day.month.year hour:minute.
            var subject = "BabySleepTracker_"
                          + DeviceHelper.OnPlatform("iOS_", "Droid_")
                          + DateTime.UtcNow.ToString("dd.MM.yyyy HH:mm");

            // The body starts with two empty lines, then puts the app version, manufacturer and
            // model, and platform with OS version each on its own line.
            var appAndHardwareUsedVersion = Environment.NewLine
                                            + Environment.NewLine
                                            + "Application version: " + AppInfo.VersionString
                                            + Environment.NewLine
                                            + DeviceInfo.Manufacturer + " " + DeviceInfo.Model
                                            + Environment.NewLine
                                            + DeviceInfo.Platform + " " + DeviceInfo.VersionString;
            // The store line is added only on Android, so on other platforms the Billing line
            // follows the platform line directly.
            if (DeviceHelper.IsAndroid)
                appAndHardwareUsedVersion += Environment.NewLine + "Store: " + AppPreferences.StoreForPublish;

            // Billing state is appended on every platform as the last line.
            appAndHardwareUsedVersion += Environment.NewLine + "Billing: " + BillingPreferences.Billing_BillingState;

            try
            {
                await Email.ComposeAsync(new EmailMessage
                {
                    Subject = subject,
                    Body = appAndHardwareUsedVersion,
                    To = new List<string> { Urls.SupportEmail }
                });
            }
            catch (FeatureNotSupportedException e)
            {
                // Handled the same way as the general catch below, and neither one rethrows, so a
                // failed compose is only logged.
                LogService.Current.Error(e);
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);
            }

            // This is outside any finally, but because both catches swallow ComposeAsync failures
            // it still runs after them.
            HideAnimation();
        }

        private void InitSocials()
        {
            var items = new List<SocialCellItem>();

            // When AppFeatures.WithSocials is false the list stays empty and Socials becomes an
            // empty collection.
            if (AppFeatures.WithSocials)
            {
                // Cells appear in this fixed order: Telegram, WhatsApp, VK, Viber.
                items.Add(new SocialCellItem(SocialNetworkEnum.Telegram, Urls.TelegramLink));
                items.Add(new SocialCellItem(SocialNetworkEnum.Whatsapp, Urls.WhatsAppLink));
                items.Add(new SocialCellItem(SocialNetworkEnum.VK, Urls.VkontakteLink));
                items.Add(new SocialCellItem(SocialNetworkEnum.Viber, Urls.ViberLink));
            }

            // Each iteration reads OpenLinkCommand and so gets a fresh command instance.
            foreach (var item in items)
                item.TapCommand = OpenLinkCommand;

            // Replaces the whole collection through the Socials setter instead of adding to the
            // existing one.
            Socials = new ObservableCollection<SocialCellItem>(items);
        }

        /// <summary>
        /// Used by GoToCloudTipsCommand, with the same InputTransparent guard and animation calls
        /// as the other handlers.
        /// </summary>
        private async Task OpenLinkAsync(string url)
        {
            if (InputTransparent)
                return;

            ShowAnimation();

            await Launcher.OpenAsync(url);

            HideAnimation();
        }

        #endregion
    }
}
