/*
 * Implements the auth and system service interfaces as thin Refit proxies. Every method packs its
 * arguments into an object array and asks the shared IRequestBuilder for a delegate, matched to
 * the interface method by name and parameter types. It then runs that delegate against the stored
 * HttpClient and casts the returned object to the declared Task type. The proxies keep no state
 * but the client and builder handed to their constructors. Each interface method has two identical
 * bodies, one public and one explicit implementation.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using Refit;

#nullable enable
#pragma warning disable
namespace Refit.Implementation
{
    /// <summary>
    /// Because the nested proxy classes are private, no code outside Generated can name them. The
    /// attributes keep them out of coverage reports, step-through debugging and IntelliSense, and
    /// mark them to be kept when trimming.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::BabySleepTracker.RestRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal static class Generated
    {
        /// <summary>
        /// Serves IAuthApi with three calls. The two Register overloads share a name and differ
        /// only in parameter type, and that type is what tells them apart when a delegate is built.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::BabySleepTracker.RestRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class BabySleepTrackerRestApiServicesIAuthApi : global::BabySleepTracker.Rest.ApiServices.IAuthApi
        {
            /// <summary>
            /// Turns interface method metadata into request delegates; the constructor sets it once
            /// and every call shares it.
            /// </summary>
            readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <summary>
            /// Neither argument is checked, so a null builder only shows up as a
            /// NullReferenceException on the first call.
            /// </summary>
            public BabySleepTrackerRestApiServicesIAuthApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Rest.Models.Api.Auth.Registration.Response.RegistrationResponse>> Register(global::BabySleepTracker.Rest.Models.Api.Auth.Registration.Request.RegistrationRequest request)
            {
                // The array lines up with the interface parameter list by position.
                var arguments = new object[] { request };
                // The name alone would be ambiguous. Register with typeof(RegistrationRequest)
                // resolves the registration signature, while the same name with
                // typeof(LoginRequest) resolves the other overload. The null means no generic type
                // arguments.
                var func = requestBuilder.BuildRestResultFuncForMethod("Register", new global::System.Type[] { typeof(global::BabySleepTracker.Rest.Models.Api.Auth.Registration.Request.RegistrationRequest) } , null);
                // The delegate returns object, so this cast must name the exact declared Task type
                // or it throws InvalidCastException.
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Rest.Models.Api.Auth.Registration.Response.RegistrationResponse>>)func(Client, arguments);
            }
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Rest.Models.Api.Auth.Login.Response.LoginResponse>> Register(global::BabySleepTracker.Rest.Models.Api.Auth.Login.Request.LoginRequest request)
            {
                var arguments = new object[] { request };
                // Both the name string and the LoginRequest type have to equal the interface
                // declaration for the lookup to match.
                var func = requestBuilder.BuildRestResultFuncForMethod("Register", new global::System.Type[] { typeof(global::BabySleepTracker.Rest.Models.Api.Auth.Login.Request.LoginRequest) } , null);
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Rest.Models.Api.Auth.Login.Response.LoginResponse>>)func(Client, arguments);
            }
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> Delete(global::BabySleepTracker.Rest.Models.Api.Auth.Delete.Request.DeleteRequest request)
            {
                var arguments = new object[] { request };
                // The declared content type is string, so the response body comes back as raw text
                // rather than mapped to a record.
                var func = requestBuilder.BuildRestResultFuncForMethod("Delete", new global::System.Type[] { typeof(global::BabySleepTracker.Rest.Models.Api.Auth.Delete.Request.DeleteRequest) } , null);
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)func(Client, arguments);
            }
            /// <inheritdoc />
            global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Rest.Models.Api.Auth.Registration.Response.RegistrationResponse>> global::BabySleepTracker.Rest.ApiServices.IAuthApi.Register(global::BabySleepTracker.Rest.Models.Api.Auth.Registration.Request.RegistrationRequest request)
            {
                // Calls made through an IAuthApi reference land in this explicit body, not the
                // public one above, so both copies must change together.
                var arguments = new object[] { request };
                var func = requestBuilder.BuildRestResultFuncForMethod("Register", new global::System.Type[] { typeof(global::BabySleepTracker.Rest.Models.Api.Auth.Registration.Request.RegistrationRequest) } , null);
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Rest.Models.Api.Auth.Registration.Response.RegistrationResponse>>)func(Client, arguments);
            }
            /// <inheritdoc />
            global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Rest.Models.Api.Auth.Login.Response.LoginResponse>> global::BabySleepTracker.Rest.ApiServices.IAuthApi.Register(global::BabySleepTracker.Rest.Models.Api.Auth.Login.Request.LoginRequest request)
            {
                var arguments = new object[] { request };
                var func = requestBuilder.BuildRestResultFuncForMethod("Register", new global::System.Type[] { typeof(global::BabySleepTracker.Rest.Models.Api.Auth.Login.Request.LoginRequest) } , null);
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Rest.Models.Api.Auth.Login.Response.LoginResponse>>)func(Client, arguments);
            }
            /// <inheritdoc />
            global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> global::BabySleepTracker.Rest.ApiServices.IAuthApi.Delete(global::BabySleepTracker.Rest.Models.Api.Auth.Delete.Request.DeleteRequest request)
            {
                var arguments = new object[] { request };
                var func = requestBuilder.BuildRestResultFuncForMethod("Delete", new global::System.Type[] { typeof(global::BabySleepTracker.Rest.Models.Api.Auth.Delete.Request.DeleteRequest) } , null);
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)func(Client, arguments);
            }
        }

        /// <summary>
        /// Serves ISystemApi with a single parameterless call, built the same way as the auth
        /// proxy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::BabySleepTracker.RestRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class BabySleepTrackerRestApiServicesISystemApi : global::BabySleepTracker.Rest.ApiServices.ISystemApi
        {
            readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <summary>
            /// Same contract as the auth proxy: it stores both arguments without checks.
            /// </summary>
            public BabySleepTrackerRestApiServicesISystemApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> HealthCheck()
            {
                // HealthCheck takes no parameters, so the argument array and the Type array are
                // both empty; the empty Type array selects the parameterless signature.
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("HealthCheck", new global::System.Type[] {  } , null);
                // Wrapping the result in ApiResponse lets the caller read the status and headers
                // along with the text body.
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)func(Client, arguments);
            }
            /// <inheritdoc />
            global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> global::BabySleepTracker.Rest.ApiServices.ISystemApi.HealthCheck()
            {
                // Explicit copy reached through an ISystemApi reference; keep it in step with the
                // public method.
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("HealthCheck", new global::System.Type[] {  } , null);
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)func(Client, arguments);
            }
        }
    }
}
#pragma warning restore
#nullable restore
