/*
 * Collects the external addresses the app opens: community groups on several messaging and social
 * services, a tip page, the support email, the Apple EULA, and privacy policy pages in Russian and
 * English.
 */
namespace BabySleepTracker.Const
{
    public static class Urls
    {
        public static string FacebookLink => "https://www.facebook.com/groups/000000000000000";

        public static string TelegramLink => "https://t.me/joinchat/EXAMPLE_INVITE";

        public static string ViberLink =>
            "https://invite.viber.com/?g2=EXAMPLE_INVITE";

        public static string DiscordLink => "https://discord.gg/EXAMPLE";

        public static string VkontakteLink => "https://vk.com/public000000000";

        public static string WhatsAppLink => "https://chat.whatsapp.com/EXAMPLE_INVITE";

        public static string CloudTipsLink => "https://pay.cloudtips.ru/p/00000000";

        /// <summary>
        /// SupportEmail holds a bare address, not a mailto link, unlike the web addresses around
        /// it.
        /// </summary>
        public static string SupportEmail => "support@babysleeptracker.example";

        public static string AppleEula => "https://www.apple.com/legal/internet-services/itunes/dev/stdeula/";

        public static string PrivacyRu => "https://github.com/ElroVia/Privacy/blob/master/BabyDreamPrivacy";

        public static string PrivacyEng => "https://github.com/ElroVia/Privacy/blob/master/BabyDreamPrivacy_en";
    }
}
