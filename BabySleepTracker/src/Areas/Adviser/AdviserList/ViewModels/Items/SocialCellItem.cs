/*
 * Describes one social-network link as a list item. It keeps the network type and URL, and maps
 * the type to an icon, a tint colour and localized text.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using XamarinForms.Core.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Adviser.AdviserList.ViewModels.Items
{
    public sealed class SocialCellItem : CellItemBase
    {
        public SocialCellItem (SocialNetworkEnum socialType, string url)
        {
            SocialType = socialType;
            Url = url;
        }

        public SocialNetworkEnum SocialType { get; }
        
        public string Url { get; }
        
        /// <summary>
        /// The switch has no discard arm, so any network type not listed here throws a
        /// SwitchExpressionException when Icon is read.
        /// </summary>
        public ImageSource Icon => SocialType switch
        {
            SocialNetworkEnum.Facebook => Icons.FacebookIcon,
            SocialNetworkEnum.Instagram => Icons.InstagramIcon,
            SocialNetworkEnum.Telegram => Icons.TelegramMenuIcon,
            SocialNetworkEnum.Viber => Icons.ViberMenuIcon,
            SocialNetworkEnum.Vk => Icons.VkMenuIcon,
            SocialNetworkEnum.Whatsapp => Icons.WhatsappIcon,
            SocialNetworkEnum.Site => Icons.SiteIcon
        };

        /// <summary>
        /// The same exhaustiveness rule applies here. The Site type uses a fixed hex colour instead
        /// of an entry from Colors.
        /// </summary>
        public Xamarin.Forms.Color IconColor => SocialType switch
        {
            SocialNetworkEnum.Facebook => Colors.FacebookColor,
            SocialNetworkEnum.Instagram => Colors.InstagramColor,
            SocialNetworkEnum.Telegram => Colors.TelegramColor,
            SocialNetworkEnum.Viber => Colors.ViberColor,
            SocialNetworkEnum.Vk => Colors.VkColor,
            SocialNetworkEnum.Whatsapp => Colors.WhatsappColor,
            SocialNetworkEnum.Site => Color.FromHex("#007AFF")
        };
        
        /// <summary>
        /// The label text comes from LocalizationHelper for the network type, so it follows the
        /// current localization and not the URL.
        /// </summary>
        public string Text => LocalizationHelper.GetSocialNetworkLocalization(SocialType);
    }
}
