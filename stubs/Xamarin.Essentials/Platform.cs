// Stand-in for Xamarin.Essentials' Platform: here it picks the one data folder that every stand-in
// of this assembly keeps its files in (BST_DATA_DIR, else ./data; the host may set it before start).
using System.Text.Json;

namespace Xamarin.Essentials;

public static class Platform
{
    private static string _dataDirectory;

    /// <summary>Setting it (again) starts a new launch: stores are reread from the folder.</summary>
    public static string DataDirectory
    {
        get
        {
            if (_dataDirectory == null)
                _dataDirectory = Directory.CreateDirectory(
                    Environment.GetEnvironmentVariable("BST_DATA_DIR") is { Length: > 0 } dir ? dir : "data").FullName;
            return _dataDirectory;
        }
        set
        {
            _dataDirectory = Directory.CreateDirectory(value).FullName;
            Preferences.Store.Reset();
            SecureStorage.Store.Reset();
            VersionTracking.Reset();
        }
    }
}

/// <summary>A string map kept as one JSON file in the data folder.</summary>
internal sealed class JsonStore
{
    private readonly string _fileName;
    private readonly object _lock = new();
    private Dictionary<string, string> _values;

    public JsonStore(string fileName) => _fileName = fileName;

    private string FilePath => Path.Combine(Platform.DataDirectory, _fileName);

    public void Reset()
    {
        lock (_lock)
            _values = null;
    }

    public string Get(string key)
    {
        lock (_lock)
            return Values.TryGetValue(key, out var value) ? value : null;
    }

    public void Set(string key, string value)
    {
        lock (_lock)
        {
            if (value == null)
                Values.Remove(key);
            else
                Values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(_values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    private Dictionary<string, string> Values
    {
        get
        {
            if (_values == null)
            {
                var path = FilePath;
                _values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new()
                    : new();
            }
            return _values;
        }
    }
}
