namespace Refit.Implementation
{
    static partial class GeneratedBabySleepTracker
    {
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::BabySleepTrackerRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        
        partial class BabySleepTrackerInfrastructureRestServicesISystemApi : global::BabySleepTracker.Infrastructure.Rest.Services.ISystemApi
        {
            readonly global::Refit.IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public System.Net.Http.HttpClient Client { get; }
            
            /// <inheritdoc />
            public BabySleepTrackerInfrastructureRestServicesISystemApi(System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> HealthCheck()
            {
                
                var ______arguments = new object[] {  };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("HealthCheck", global::System.Array.Empty<global::System.Type>(), null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.System.Response.ServerTimeResponse>> ServerTime()
            {
                
                var ______arguments = new object[] {  };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.System.Response.ServerTimeResponse>>)requestBuilder.BuildRestResultFuncForMethod("ServerTime", global::System.Array.Empty<global::System.Type>(), null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> global::BabySleepTracker.Infrastructure.Rest.Services.ISystemApi.HealthCheck()
            {
                
                var ______arguments = new object[] {  };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("HealthCheck", global::System.Array.Empty<global::System.Type>(), null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.System.Response.ServerTimeResponse>> global::BabySleepTracker.Infrastructure.Rest.Services.ISystemApi.ServerTime()
            {
                
                var ______arguments = new object[] {  };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.System.Response.ServerTimeResponse>>)requestBuilder.BuildRestResultFuncForMethod("ServerTime", global::System.Array.Empty<global::System.Type>(), null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
        }
    }
}
