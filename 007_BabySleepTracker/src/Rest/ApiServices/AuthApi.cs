using System.Threading;
using System.Threading.Tasks;
using BabySleepTracker.Rest.Infrastructure;
using BabySleepTracker.Rest.Models;
using BabySleepTracker.Rest.Models.Api.Auth.Delete.Request;
using BabySleepTracker.Rest.Models.Api.Auth.Login.Request;
using BabySleepTracker.Rest.Models.Api.Auth.Login.Response;
using BabySleepTracker.Rest.Models.Api.Auth.Registration.Request;
using BabySleepTracker.Rest.Models.Api.Auth.Registration.Response;
using Refit;

namespace BabySleepTracker.Rest.ApiServices;

/// <summary>
/// Внутренняя апи.
/// </summary>
public interface IAuthApi
{
    [Post("/auth/register")]
    Task<ApiResponse<RegistrationResponse>> Register([Body] RegistrationRequest request);

    [Post("/auth/login")]
    Task<ApiResponse<LoginResponse>> Register([Body] LoginRequest request);

    [Delete("/auth/delete")]
    Task<ApiResponse<string>> Delete([Body] DeleteRequest request);
}

/// <summary>
/// Сервис АПИ.
/// </summary>
public sealed class AuthApi : ApiServiceBase<IAuthApi>
{
    /// <summary>
    /// Зарегистрировать пользователя.
    /// </summary>
    /// <param name="request">Данные для регистрации пользователя в системе.</param>
    /// <param name="token">Токен отмены.</param>
    /// <returns>Результат регистрации.</returns>
    public Task<ApiResult<RegistrationResponse?>> Register(RegistrationRequest? request, CancellationToken token)
    {
        return MakeRequestAsync(_ => InnerApi.Register(request), token);
    }

    /// <summary>
    /// Залогиниться в системе.
    /// </summary>
    /// <param name="request">Данные для входа.</param>
    /// <param name="cancellationToken"></param>
    /// <returns>Результат операции.</returns>
    public Task<ApiResult<LoginResponse?>> Login(LoginRequest? request, CancellationToken cancellationToken)
    {
        return MakeRequestAsync(_ => InnerApi.Register(request), cancellationToken);
    }

    /// <summary>
    /// Удалить пользователя из системы.
    /// </summary>
    /// <returns>Результат удаления.</returns>
    public Task<ApiResult<string?>> Delete(DeleteRequest? request, CancellationToken cancellationToken)
    {
        return MakeRequestAsync(_ => InnerApi.Delete(request), cancellationToken);
    }
}
