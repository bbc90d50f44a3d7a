/*
 * Keeps the outside addresses the app opens: community chat links per messenger, a donation page,
 * Apple's standard EULA, privacy pages in Russian and English, and billing help pages for App
 * Store and Google Play users.
 */
namespace BabySleepTracker.Infrastructure.Const
{
    public static class Urls
    {
        public static string FacebookLink => "https://community.example/facebook";
        public static string TelegramLink => "https://community.example/telegram";
        public static string ViberLink => "https://community.example/viber";
        public static string DiscordLink => "https://community.example/discord";
        public static string VkontakteLink => "https://community.example/vkontakte";
        public static string WhatsAppLink => "https://community.example/whatsapp";
        public static string CloudTipsLink => "https://tips.example/p/donate";
        /// <summary>
        /// This is a bare address and not a URL, unlike the other members.
        /// </summary>
        public static string SupportEmail => "help@support.example";
        public static string AppleEula => "https://www.apple.com/legal/internet-services/itunes/dev/stdeula/";
        public static string PrivacyRu => "https://docs.example/Privacy/blob/master/BabyDreamPrivacy";
        public static string PrivacyEng => "https://docs.example/Privacy/blob/master/BabyDreamPrivacy_en";
        /// <summary>
        /// The non-ASCII wiki page titles are kept unescaped in the string.
        /// </summary>
        public static string BillingHelpAppStore => "https://docs.example/Privacy/wiki/Как-оплатить-покупки-в-AppStore-для-пользователей-из-РФ";
        public static string BillingHelpGooglePlay => "https://docs.example/Privacy/wiki/Инструкция-по-переходу-из-GooglePlay-в-AppGallery";
    }
}
