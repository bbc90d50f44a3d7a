/*
 * Backs the About screen. The constructor fills Socials with five fixed social-network entries
 * that all tap through one shared command. Further commands rate the app, compose a feedback email
 * and open a tips link. Each handler returns at once while InputTransparent is set; otherwise it
 * runs its async call between ShowAnimation and HideAnimation.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Adviser.List.ViewModels.Items;
using BabySleepTracker.Const;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Xamarin.Essentials;

namespace BabySleepTracker.Areas.About
{
    public sealed class AboutViewModel : ViewModelBase
    {
        #region Fields

        ObservableCollection<SocialCellItem> _socials = new ObservableCollection<SocialCellItem>();

        #endregion


        #region C-tor

        public AboutViewModel()
        {
            InitSocials();
        }

        #endregion


        #region Properties

        /// <summary>
        /// Reads as the localized version label, then the running version from VersionTracking,
        /// then the publish store in parentheses.
        /// </summary>
        public string AppVersion =>
            $"{LocalizedResources.AboutPage_Version} {VersionTracking.CurrentVersion}"
            + $" ({AppSettings.StoreForPublish})";


        public ObservableCollection<SocialCellItem> Socials
        {
            get => _socials;
            private set => SetProperty(ref _socials, value);
        }

        #endregion


        #region Commands

        /// <summary>
        /// This property is private and expression-bodied, so each read calls CommandHelper.Create.
        /// InitSocials reads it once per item.
        /// </summary>
        ICommand OpenLinkCommand => CommandHelper.Create<SocialCellItem>(OnOpenLink);


        public ICommand RateCommand => CommandHelper.Create(OnRate);


        public ICommand FeedbackCommand => CommandHelper.Create(OnFeedback);


        /// <summary>
        /// Reuses OpenLinkAsync with the fixed tips URL, so it gets the same input check and
        /// animation as the other link handlers.
        /// </summary>
        public ICommand GoToCloudTipsCommand => CommandHelper.Create(() => OpenLinkAsync(Urls.CloudTipsLink));

        #endregion


        #region Command handlers

        /// <summary>
        /// Does nothing when the item is null or when input is blocked.
        /// </summary>
        async Task OnOpenLink(SocialCellItem? item)
        {
            if (item is null) return;
            if (InputTransparent) return;
            ShowAnimation();
            await Launcher.OpenAsync(item.Url);
            HideAnimation();
        }


        async Task OnRate()
        {
            if (InputTransparent) return;
            ShowAnimation();
            await MarketplaceHelper.RateAsync();
            HideAnimation();
        }


        async Task OnFeedback()
        {
            if (InputTransparent) return;
            ShowAnimation();

            // The email subject is this platform prefix followed by the UTC time formatted below.
            var scheme = DeviceHelper.OnPlatform<string>("BabySleepTracker_iOS_", "BabySleepTracker_Droid_");

            var requestTime = DateTime.UtcNow.ToString("dd.MM.yyyy HH:mm");

            // The body starts with two empty lines, then lists the app version, the device maker
            // and model, and the OS with its version.
            var body = Environment.NewLine
                + Environment.NewLine
                + "Application version: " + AppInfo.Version?.ToString() + Environment.NewLine
                + DeviceInfo.Manufacturer + " " + DeviceInfo.Model + Environment.NewLine
                + DeviceInfo.Platform + " " + DeviceInfo.VersionString;

            // The store name is added only on Android.
            if (DeviceHelper.IsAndroid) body += Environment.NewLine + "Store: " + AppSettings.StoreForPublish;

            // Any failure here, including an unsupported email feature, is logged and not
            // rethrown, so HideAnimation below still runs.
            try
            {
                await Email.ComposeAsync(
                    new EmailMessage
                    {
                        Subject = scheme + requestTime,
                        Body = body,
                        To = new List<string>
                        {
                            Urls.SupportEmail
                        }
                    }
                );
            }
            catch (FeatureNotSupportedException fbsEx)
            {
                LogService.Current.Error(fbsEx);
            }
            catch (Exception ex)
            {
                LogService.Current.Error(ex);
            }

            HideAnimation();
        }


        async Task OpenLinkAsync(string url)
        {
            if (InputTransparent) return;
            ShowAnimation();
            await Launcher.OpenAsync(url);
            HideAnimation();
        }

        #endregion


        #region Methods

        /// <summary>
        /// List order sets display order. Each item gets its TapCommand before the collection is
        /// assigned to Socials.
        /// </summary>
        void InitSocials()
        {
            var list = new List<SocialCellItem>
            {
                new(SocialNetworkEnum.Telegram, Urls.TelegramLink),
                new(SocialNetworkEnum.Whatsapp, Urls.WhatsAppLink),
                new(SocialNetworkEnum.Vk, Urls.VkontakteLink),
                new(SocialNetworkEnum.Viber, Urls.ViberLink),
                new(SocialNetworkEnum.Discord, Urls.DiscordLink),
            };

            foreach (var item in list)
                item.TapCommand = OpenLinkCommand;

            Socials = new ObservableCollection<SocialCellItem>(list);
        }

        #endregion
    }
}
