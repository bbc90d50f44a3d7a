using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BabySleepTracker.Rest.Infrastructure.Helpers;

/// <summary>
/// Хрнилище безопасноти.
/// </summary>
public static class SecureStorageFacade
{
    /// <summary>
    /// Сохранить параметр в харнилище.
    /// </summary>
    /// <param name="key">Ключ.</param>
    /// <param name="value">Значение.</param>
    public static async Task SetValue(string key, string? value)
    {
        value ??= string.Empty;

        try
        {
            await SecureStorage.SetAsync(key, value);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Получить значение из хранилища.
    /// </summary>
    /// <param name="key">Ключ.</param>
    /// <returns></returns>
    public static async Task<string> GetValue(string key)
    {
        try
        {
            return await SecureStorage.GetAsync(key) ?? string.Empty;
        }
        catch (Exception)
        {
        }

        return string.Empty;
    }

    /// <summary>
    /// Очистить параметр.
    /// </summary>
    /// <param name="key">Ключ.</param>
    public static void ClearValue(string key)
    {
        Preferences.Set(key, string.Empty);
        SecureStorage.Remove(key);
    }
}
