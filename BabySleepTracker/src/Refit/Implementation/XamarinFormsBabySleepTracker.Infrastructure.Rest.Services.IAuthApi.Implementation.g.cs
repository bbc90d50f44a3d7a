namespace Refit.Implementation
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::BabySleepTrackerRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    static partial class GeneratedBabySleepTracker
    {
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::BabySleepTrackerRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        
        partial class BabySleepTrackerInfrastructureRestServicesIAuthApi : global::BabySleepTracker.Infrastructure.Rest.Services.IAuthApi
        {
            readonly global::Refit.IRequestBuilder requestBuilder;

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.Registration.Request.RegistrationRequest), 
            };

            /// <inheritdoc />
            public System.Net.Http.HttpClient Client { get; }
            
            /// <inheritdoc />
            public BabySleepTrackerInfrastructureRestServicesIAuthApi(System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Auth.Registration.Response.RegistrationResponse>> Register(global::BabySleepTracker.Models.Rest.Auth.Registration.Request.RegistrationRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Auth.Registration.Response.RegistrationResponse>>)requestBuilder.BuildRestResultFuncForMethod("Register", ______typeParameters, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.Login.Request.LoginRequest), 
            };

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Auth.Login.Response.LoginResponse>> Login(global::BabySleepTracker.Models.Rest.Auth.Login.Request.LoginRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Auth.Login.Response.LoginResponse>>)requestBuilder.BuildRestResultFuncForMethod("Login", ______typeParameters0, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.Delete.Request.DeleteRequest), 
            };

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> DeleteProfile(global::BabySleepTracker.Models.Rest.Auth.Delete.Request.DeleteRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("DeleteProfile", ______typeParameters1, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.ResetPassword.Request.ResetPasswordRequest), 
            };

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> ResetPassword(global::BabySleepTracker.Models.Rest.Auth.ResetPassword.Request.ResetPasswordRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("ResetPassword", ______typeParameters2, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.ChangePassword.Request.ChangePasswordRequest), 
            };

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> ChangePassword(global::BabySleepTracker.Models.Rest.Auth.ChangePassword.Request.ChangePasswordRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("ChangePassword", ______typeParameters3, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.Registration.Request.RegistrationRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Auth.Registration.Response.RegistrationResponse>> global::BabySleepTracker.Infrastructure.Rest.Services.IAuthApi.Register(global::BabySleepTracker.Models.Rest.Auth.Registration.Request.RegistrationRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Auth.Registration.Response.RegistrationResponse>>)requestBuilder.BuildRestResultFuncForMethod("Register", ______typeParameters4, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.Login.Request.LoginRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Auth.Login.Response.LoginResponse>> global::BabySleepTracker.Infrastructure.Rest.Services.IAuthApi.Login(global::BabySleepTracker.Models.Rest.Auth.Login.Request.LoginRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Auth.Login.Response.LoginResponse>>)requestBuilder.BuildRestResultFuncForMethod("Login", ______typeParameters5, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.Delete.Request.DeleteRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> global::BabySleepTracker.Infrastructure.Rest.Services.IAuthApi.DeleteProfile(global::BabySleepTracker.Models.Rest.Auth.Delete.Request.DeleteRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("DeleteProfile", ______typeParameters6, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.ResetPassword.Request.ResetPasswordRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> global::BabySleepTracker.Infrastructure.Rest.Services.IAuthApi.ResetPassword(global::BabySleepTracker.Models.Rest.Auth.ResetPassword.Request.ResetPasswordRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("ResetPassword", ______typeParameters7, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Auth.ChangePassword.Request.ChangePasswordRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> global::BabySleepTracker.Infrastructure.Rest.Services.IAuthApi.ChangePassword(global::BabySleepTracker.Models.Rest.Auth.ChangePassword.Request.ChangePasswordRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("ChangePassword", ______typeParameters8, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
        }
    }
}
