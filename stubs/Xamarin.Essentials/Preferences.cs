// Stand-in for Xamarin.Essentials.Preferences: the overloads the app calls, kept in
// preferences.json of the data folder (invariant text; DateTime as its binary value).
using System.Globalization;

namespace Xamarin.Essentials;

/// <summary>
/// Keeps each typed value as invariant text in one JSON store; a missing or unparsable entry gives
/// the caller's default.
/// </summary>
public static class Preferences
{
    internal static readonly JsonStore Store = new("preferences.json");

    public static string Get(string key, string defaultValue) => Store.Get(key) ?? defaultValue;

    public static bool Get(string key, bool defaultValue) =>
        bool.TryParse(Store.Get(key), out var value) ? value : defaultValue;

    public static int Get(string key, int defaultValue) =>
        int.TryParse(Store.Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

    public static DateTime Get(string key, DateTime defaultValue) =>
        long.TryParse(Store.Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
            ? DateTime.FromBinary(value)
            : defaultValue;

    public static void Set(string key, string value) => Store.Set(key, value);

    public static void Set(string key, bool value) => Store.Set(key, value.ToString(CultureInfo.InvariantCulture));

    public static void Set(string key, int value) => Store.Set(key, value.ToString(CultureInfo.InvariantCulture));

    public static void Set(string key, DateTime value) => Store.Set(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
}
