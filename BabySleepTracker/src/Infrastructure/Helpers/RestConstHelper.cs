/*
 * Reads the link id from secure storage, using the relation key first. It falls back to the plain
 * key when the first value is empty or whitespace, and returns empty if neither key holds a value.
 */
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class RestConstHelper
    {
        public static async Task<string?> GetLinkIdAsync()
        {
            var linkId = await SecureStorageFacade.GetValue("RelationLinkIdKey");
            if (string.IsNullOrWhiteSpace(linkId))
            {
                linkId = await SecureStorageFacade.GetValue("LinkIdKey");
            }

            return linkId;
        }
    }
}
