/*
 * Refit interface for account calls. Each method sends its request object as the body and returns
 * an ApiResponse. Paths are relative to the HttpClient base address.
 */
using BabySleepTracker.Models.Rest.Auth.ChangePassword.Request;
using BabySleepTracker.Models.Rest.Auth.Delete.Request;
using BabySleepTracker.Models.Rest.Auth.Login.Request;
using BabySleepTracker.Models.Rest.Auth.Login.Response;
using BabySleepTracker.Models.Rest.Auth.Registration.Request;
using BabySleepTracker.Models.Rest.Auth.Registration.Response;
using BabySleepTracker.Models.Rest.Auth.ResetPassword.Request;
using Refit;
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Rest.Services
{
    public interface IAuthApi
    {
        /// <summary>
        /// Returning ApiResponse means Refit reports error status codes in the response instead of
        /// throwing.
        /// </summary>
        [Post("/auth/register")]
        Task<ApiResponse<RegistrationResponse>> Register([Body] RegistrationRequest request);

        [Post("/auth/login")]
        Task<ApiResponse<LoginResponse>> Login([Body] LoginRequest request);

        /// <summary>
        /// This DELETE request carries a body.
        /// </summary>
        [Delete("/auth/delete")]
        Task<ApiResponse<string>> DeleteProfile([Body] DeleteRequest request);

        /// <summary>
        /// The last three calls return the response content as a plain string.
        /// </summary>
        [Post("/auth/resetpassword")]
        Task<ApiResponse<string>> ResetPassword([Body] ResetPasswordRequest request);

        [Put("/auth/changepassword")]
        Task<ApiResponse<string>> ChangePassword([Body] ChangePasswordRequest request);
    }
}
