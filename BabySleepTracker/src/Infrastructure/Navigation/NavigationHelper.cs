/*
 * Holds parameter sets per page in one static dictionary. Callers add key/value pairs under a page
 * name before navigating, and the target page collects them all with Get. Get removes the set, so
 * each set is read only once.
 */
using System;
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Navigation;

public static class NavigationHelper
{
    private static readonly IDictionary<string, IDictionary<string, object>> InnerDict =
        new Dictionary<string, IDictionary<string, object>>();

    public static void Add(string pageName, string key)
    {
        // A key-only entry carries an empty string as its value.
        Add(pageName, key, string.Empty);
    }

    public static void Add(string pageName, string key, object value)
    {
        if (!InnerDict.ContainsKey(pageName))
        {
            var newDict = new Dictionary<string, object>
            {
                { key, value }
            };
            InnerDict.Add(pageName, newDict);
        }
        else
        {
            // TryAdd keeps the first value for a key, so a later Add with the same key is ignored
            // and does not replace it.
            InnerDict[pageName].TryAdd(key, value);
        }
    }

    public static void Add(string pageName, IDictionary<string, object> parameters)
    {
        if (parameters == null)
        {
            throw new ArgumentNullException(nameof(parameters));
        }

        foreach (var item in parameters)
        {
            Add(pageName, item.Key, item.Value);
        }
    }
    
    public static IDictionary<string, object> Get(string pageName)
    {
        IDictionary<string, object> result =
            new Dictionary<string, object>();

        if (InnerDict.ContainsKey(pageName))
        {
            result = InnerDict[pageName];
            
            // Because the set is removed on read, a second Get for the same page returns a new
            // empty dictionary.
            InnerDict.Remove(pageName);
        }

        return result;
    }
}
