/*
 * Serializes a subclass's settings into a JSON map of strings to strings and reads them back, with
 * subclasses filling or reading the map. Setters in subclasses call UpdateSettingsEntry to queue a
 * "settings" key for sync and migration. FromJson turns that off during parsing, so an import
 * marks the key once instead of once per property.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Preferences.Base;

public abstract class PreferencesBase
{
    protected abstract void OnSaveKeys(IDictionary<string, string> dict);
    protected abstract void OnParseKeys(IDictionary<string, string> dict);

    public string ToJson()
    {
        var dict = new Dictionary<string, string>();

        OnSaveKeys(dict);

        return JsonHelper.Serialize(dict);
    }

    public void FromJson(string json)
    {
        if (string.IsNullOrWhiteSpace(json))
            return;
        _isUpdatingEnabled = false;

        var dict = JsonHelper.Deserialize<Dictionary<string, string>>(json);

        if (dict == null)
            dict = new Dictionary<string, string>();

        OnParseKeys(dict);
        // Marking is turned back on first, so the one mark below queues the imported settings. An
        // exception in parsing leaves marking off.
        _isUpdatingEnabled = true;
        UpdateSettingsEntry();
    }

    protected static void UpdateSettingsEntry()
    {
        if (_isUpdatingEnabled)
        {
            BabySleepTracker.Infrastructure.Helpers.SyncKeysHelper.AddKey("settings");
            MigrationDataKeysHelper.AddKey("settings");
        }
    }

    /// <summary>
    /// The flag is static, so every subclass shares it.
    /// </summary>
    private static bool _isUpdatingEnabled = true;
}
