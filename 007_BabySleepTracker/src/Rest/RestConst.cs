namespace BabySleepTracker.Rest;

/// <summary>
/// Константы используемые в рест-сервисах АПИ.
/// </summary>
public static class RestConst
{
    /// <summary>
    /// Базовый Url, к которому добавляются все пути и параметры.
    /// </summary>
    public const string BaseUrl = "https://service.example/";

    /// <summary>
    /// Ключ логина.
    /// </summary>
    public const string LoginKey = nameof(LoginKey);

    /// <summary>
    /// Ключ пароля.
    /// </summary>
    public const string PasswordKey = nameof(PasswordKey);

    /// <summary>
    /// Ключ токена.
    /// </summary>
    public const string TokenKey = nameof(TokenKey);
}
