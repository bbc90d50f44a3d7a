using System;
using System.Text.Json;

namespace BabySleepTracker.Infrastructure.Helpers;

/// <summary>
/// Упрощенный хелпер, переводящий строку в/из json.
/// </summary>
public static class JsonHelper
{
    /// <summary>
    /// Сериализовать объект в строку.
    /// </summary>
    /// <param name="item">Сериализуемый объект.</param>
    /// <returns></returns>
    public static string Serialize(object? item)
    {
        if (item == null) return string.Empty;
        try
        {
            return JsonSerializer.Serialize(item);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Десериализовать строку в объект.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="json">Строка.</param>
    /// <returns></returns>
    public static T? Deserialize<T>(this string? json)
    {
        if (string.IsNullOrWhiteSpace(json)) return default;
        try
        {
            return JsonSerializer.Deserialize<T>(json);
        }
        catch (Exception)
        {
            return default;
        }
    }

}
