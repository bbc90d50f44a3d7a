/*
 * Holds one social-network link for a list cell; the network type and URL are fixed at
 * construction, while the icon, colour and localized label are worked out from the type on each
 * read.
 */
using System.Runtime.CompilerServices;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Enums;
using Xamarin.Forms;
using static BabySleepTracker.Resources.Colors;
using static BabySleepTracker.Resources.Icons;

namespace BabySleepTracker.Features.Advisers.List.ViewModels.Items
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
		/// Each handled enum value maps to an icon resource; any other value throws
		/// SwitchExpressionException when the property is read, such as during binding.
		/// </summary>
		public ImageSource Icon => SocialType switch
		{
			SocialNetworkEnum.Facebook => FacebookIcon,
			SocialNetworkEnum.Instagram => InstagramIcon,
			SocialNetworkEnum.Telegram => TelegramMenuIcon,
			SocialNetworkEnum.Viber => ViberMenuIcon,
			SocialNetworkEnum.VK => VkMenuIcon,
			SocialNetworkEnum.Whatsapp => WhatsappIcon,
			SocialNetworkEnum.Site => SiteIcon,
			SocialNetworkEnum.Discord => DiscordIcon,
			_ => throw new SwitchExpressionException(SocialType)
		};

		/// <summary>
		/// Site has no named colour resource and uses a literal hex value, while each other network
		/// uses its matching colour resource.
		/// </summary>
		public Color IconColor => SocialType switch
		{
			SocialNetworkEnum.Facebook => FacebookColor,
			SocialNetworkEnum.Instagram => InstagramColor,
			SocialNetworkEnum.Telegram => TelegramColor,
			SocialNetworkEnum.Viber => ViberColor,
			SocialNetworkEnum.VK => VkColor,
			SocialNetworkEnum.Whatsapp => WhatsappColor,
			SocialNetworkEnum.Site => Color.FromHex("#007AFF"),
			SocialNetworkEnum.Discord => DiscordColor,
			_ => throw new SwitchExpressionException(SocialType)
		};

		public string Text => L10nHelper.GetSocialNetworkLocalization(SocialType);
	}
}
