/*
 * Reads a typed value from a string dictionary. Only bool, int and string are supported, and the
 * dictionary itself must not be null.
 */
using System;
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class DictionaryEntryParser
{
    /// <summary>
    /// A missing key, a value that fails to parse, or any other T returns defaultValue. For
    /// example, "abc" read as int gives the default, and "true" read as bool gives true.
    /// </summary>
    public static T Get<T>(this IDictionary<string, string> dict, string key, T defaultValue = default)
    {
        var result = defaultValue;
        if (dict.ContainsKey(key))
        {
            if (typeof(T) == typeof(bool) && bool.TryParse(dict[key], out var resultForBool))
            {
                result = (T)Convert.ChangeType(resultForBool, typeof(T));
            }
            else if (typeof(T) == typeof(int) && int.TryParse(dict[key], out var resultForInt))
            {
                result = (T)Convert.ChangeType(resultForInt, typeof(T));
            }
            else if (typeof(T) == typeof(string))
            {
                // A null stored string comes back as an empty string rather than null.
                return (T)Convert.ChangeType(dict[key] ?? string.Empty, typeof(T));
            }
        }

        return result;
    }
}
