/*
 * Reads the owner link id asynchronously from secure storage under the fixed key "LinkIdKey".
 */
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class LinkIdHelper
    {
        public static Task<string> GetOwnerLinkId()
        {
            return SecureStorageFacade.GetValue("LinkIdKey");
        }
    }
}
