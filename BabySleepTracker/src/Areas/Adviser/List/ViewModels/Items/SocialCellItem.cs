/*
 * Describes one social network link for display: the network type and its URL, plus an icon, an
 * icon color and a localized label, each derived from the type every time it is read.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Adviser.List.ViewModels.Items
{
    public sealed class SocialCellItem : CellItemBase
    {
        public SocialCellItem(SocialNetworkEnum socialType, string url)
        {
            SocialType = socialType;
            Url = url;
        }

        public SocialNetworkEnum SocialType { get; }

        public string Url { get; }
        
        /// <summary>
        /// Icon and IconColor list the same eight networks with no discard arm, so reading either
        /// with an unlisted SocialNetworkEnum value throws SwitchExpressionException; a new network
        /// needs an arm in both.
        /// </summary>
        public ImageSource Icon => SocialType switch
        {
            SocialNetworkEnum.Facebook => Icons.FacebookIcon,
            SocialNetworkEnum.Instagram => Icons.InstagramIcon,
            SocialNetworkEnum.Telegram => Icons.TelegramMenuIcon,
            SocialNetworkEnum.Viber => Icons.ViberMenuIcon,
            SocialNetworkEnum.Vk => Icons.VkMenuIcon,
            SocialNetworkEnum.Whatsapp => Icons.WhatsappIcon,
            SocialNetworkEnum.Site => Icons.SiteIcon,
            SocialNetworkEnum.Discord => Icons.DiscordIcon
        };

        /// <summary>
        /// The Site entry uses a fixed hex color instead of a Colors resource like the other
        /// entries.
        /// </summary>
        public Color IconColor => SocialType switch
        {
            SocialNetworkEnum.Facebook => Colors.FacebookColor,
            SocialNetworkEnum.Instagram => Colors.InstagramColor,
            SocialNetworkEnum.Telegram => Colors.TelegramColor,
            SocialNetworkEnum.Viber => Colors.ViberColor,
            SocialNetworkEnum.Vk => Colors.VkColor,
            SocialNetworkEnum.Whatsapp => Colors.WhatsappColor,
            SocialNetworkEnum.Site => Color.FromHex("#007AFF"),
            SocialNetworkEnum.Discord => Colors.DiscordColor
        };

        public string Text => LocalizationHelper.GetSocialNetworkLocalization(SocialType);
    }
}
