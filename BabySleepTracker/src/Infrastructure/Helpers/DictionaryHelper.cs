/*
 * Looks up a key and returns defaultValue when the dictionary is null or the key is missing.
 */
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class DictionaryHelper
{
    public static TValue SafeGet<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default)
    {
        var result = defaultValue;
        if (dict is not null && dict.TryGetValue(key, out var value))
        {
            result = value;
        }
        return result;
    }
}
