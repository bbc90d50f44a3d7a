/*
 * Contact channels shown for advisers and on the about page; the member name is the shown text.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum SocialNetworkEnum
    {
        Facebook,
        Instagram,
        Telegram,
        Viber,
        VK,
        Whatsapp,
        Site,
        Discord
    }
}
