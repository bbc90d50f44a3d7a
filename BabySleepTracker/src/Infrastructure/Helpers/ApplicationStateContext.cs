/*
 * Static one-shot value store. Add keeps the first value per key, and Get casts, removes and
 * returns that value, or default(T) when the key is absent.
 */
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class ApplicationStateContext
{
    private static readonly IDictionary<string, object> InnerDict = new Dictionary<string, object>();

    public static void Add(string key, object value)
    {
        InnerDict.TryAdd(key, value);
    }

    public static T Get<T>(string key)
    {
        if (InnerDict.ContainsKey(key))
        {
            var result = (T)InnerDict[key];
            
            InnerDict.Remove(key);

            return result;
        }

        return default(T);
    }
}
