/*
 * Looks up a resource key in the application's top-level dictionary first, then in each merged
 * dictionary in order, and takes the first match. A missing key returns default(T), and a value of
 * another type throws on the cast.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class ResourceDictionaryHelper
    {
        public static T? GetValueByKey<T>(string key)
        {
            var value = default(T);
            if (Application.Current.Resources.TryGetValue(key, out var result))
            {
                value = (T?) result;
            }
            else
            {
                foreach (var resourceDictionary in Application.Current.Resources.MergedDictionaries)
                {
                    if (resourceDictionary.TryGetValue(key, out result))
                    {
                        value = (T?) result;
                        break;
                    }
                }
            }

            return value;
        }
    }
}
