using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Auth.Delete.Request;

/// <summary>
/// Запрос на удаление пользователя из системы
/// </summary>
public sealed record DeleteRequest
{
    /// <summary>
    /// Логин пользователя
    /// </summary>
    [JsonPropertyName("login")]
    public string? Login { get; set; }

    /// <summary>
    /// Пароль пользователя
    /// </summary>
    [JsonPropertyName("password")]
    public string? Password { get; set; }
}
