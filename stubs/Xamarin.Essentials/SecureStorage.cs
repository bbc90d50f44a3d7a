// Stand-in for Xamarin.Essentials.SecureStorage: kept in secure_storage.json of the data folder
// (plain text: this desktop stand-in has no key store).
namespace Xamarin.Essentials;

public static class SecureStorage
{
    internal static readonly JsonStore Store = new("secure_storage.json");

    public static Task<string> GetAsync(string key) => Task.FromResult(Store.Get(key));

    public static Task SetAsync(string key, string value)
    {
        Store.Set(key, value ?? throw new ArgumentNullException(nameof(value)));
        return Task.CompletedTask;
    }

    public static bool Remove(string key)
    {
        var had = Store.Get(key) != null;
        Store.Set(key, null);
        return had;
    }
}
