/*
 * Holds constant strings for REST access: the service base address and five key names.
 */
namespace BabySleepTracker.Infrastructure.Const
{
    public static class RestConst
    {
        /// <summary>
        /// This is an absolute address that ends with a slash.
        /// </summary>
        public const string BaseUrl = "https://nightlog.example/";
        /// <summary>
        /// Each key's value is the same text as its constant name.
        /// </summary>
        public const string LoginKey = "LoginKey";
        public const string PasswordKey = "PasswordKey";
        public const string TokenKey = "TokenKey";
        public const string LinkIdKey = "LinkIdKey";
        public const string RelationLinkIdKey = "RelationLinkIdKey";
    }
}
