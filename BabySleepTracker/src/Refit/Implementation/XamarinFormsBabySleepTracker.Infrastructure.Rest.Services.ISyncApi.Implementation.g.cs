namespace Refit.Implementation
{
    static partial class GeneratedBabySleepTracker
    {
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::BabySleepTrackerRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        
        partial class BabySleepTrackerInfrastructureRestServicesISyncApi : global::BabySleepTracker.Infrastructure.Rest.Services.ISyncApi
        {
            readonly global::Refit.IRequestBuilder requestBuilder;

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.CheckDataRequest), 
            };

            /// <inheritdoc />
            public System.Net.Http.HttpClient Client { get; }
            
            /// <inheritdoc />
            public BabySleepTrackerInfrastructureRestServicesISyncApi(System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.CheckDataResponse>> CheckData(global::BabySleepTracker.Models.Rest.Sync.Request.CheckDataRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.CheckDataResponse>>)requestBuilder.BuildRestResultFuncForMethod("CheckData", ______typeParameters, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.RelevanceRequest), 
            };

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.CheckResponse>> CheckRelevance(global::BabySleepTracker.Models.Rest.Sync.Request.RelevanceRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.CheckResponse>>)requestBuilder.BuildRestResultFuncForMethod("CheckRelevance", ______typeParameters0, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.UploadRequest), 
            };

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.UploadResponse>> Upload(global::BabySleepTracker.Models.Rest.Sync.Request.UploadRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.UploadResponse>>)requestBuilder.BuildRestResultFuncForMethod("Upload", ______typeParameters1, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.ClearRequest), 
            };

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> Clear(global::BabySleepTracker.Models.Rest.Sync.Request.ClearRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("Clear", ______typeParameters2, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.DownloadRequest), 
            };

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.DownloadResponse>> Download(global::BabySleepTracker.Models.Rest.Sync.Request.DownloadRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.DownloadResponse>>)requestBuilder.BuildRestResultFuncForMethod("Download", ______typeParameters3, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.CheckDataRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.CheckDataResponse>> global::BabySleepTracker.Infrastructure.Rest.Services.ISyncApi.CheckData(global::BabySleepTracker.Models.Rest.Sync.Request.CheckDataRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.CheckDataResponse>>)requestBuilder.BuildRestResultFuncForMethod("CheckData", ______typeParameters4, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.RelevanceRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.CheckResponse>> global::BabySleepTracker.Infrastructure.Rest.Services.ISyncApi.CheckRelevance(global::BabySleepTracker.Models.Rest.Sync.Request.RelevanceRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.CheckResponse>>)requestBuilder.BuildRestResultFuncForMethod("CheckRelevance", ______typeParameters5, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.UploadRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.UploadResponse>> global::BabySleepTracker.Infrastructure.Rest.Services.ISyncApi.Upload(global::BabySleepTracker.Models.Rest.Sync.Request.UploadRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.UploadResponse>>)requestBuilder.BuildRestResultFuncForMethod("Upload", ______typeParameters6, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.ClearRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> global::BabySleepTracker.Infrastructure.Rest.Services.ISyncApi.Clear(global::BabySleepTracker.Models.Rest.Sync.Request.ClearRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>)requestBuilder.BuildRestResultFuncForMethod("Clear", ______typeParameters7, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Sync.Request.DownloadRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.DownloadResponse>> global::BabySleepTracker.Infrastructure.Rest.Services.ISyncApi.Download(global::BabySleepTracker.Models.Rest.Sync.Request.DownloadRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::BabySleepTracker.Models.Rest.Sync.Response.DownloadResponse>>)requestBuilder.BuildRestResultFuncForMethod("Download", ______typeParameters8, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
        }
    }
}
