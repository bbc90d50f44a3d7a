namespace Refit.Implementation
{
    static partial class GeneratedBabySleepTracker
    {
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::BabySleepTrackerRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        
        partial class BabySleepTrackerInfrastructureRestServicesIExcelReportingApi : global::BabySleepTracker.Infrastructure.Rest.Services.IExcelReportingApi
        {
            readonly global::Refit.IRequestBuilder requestBuilder;

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Excel.Request.ExcelWorkbookRequest), 
            };

            /// <inheritdoc />
            public System.Net.Http.HttpClient Client { get; }
            
            /// <inheritdoc />
            public BabySleepTrackerInfrastructureRestServicesIExcelReportingApi(System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Net.Http.HttpContent>> GenerateReport(global::BabySleepTracker.Models.Rest.Excel.Request.ExcelWorkbookRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Net.Http.HttpContent>>)requestBuilder.BuildRestResultFuncForMethod("GenerateReport", ______typeParameters, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
            
            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[]
            {
                typeof(global::BabySleepTracker.Models.Rest.Excel.Request.ExcelWorkbookRequest), 
            };

            async global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Net.Http.HttpContent>> global::BabySleepTracker.Infrastructure.Rest.Services.IExcelReportingApi.GenerateReport(global::BabySleepTracker.Models.Rest.Excel.Request.ExcelWorkbookRequest request)
            {
                
                var ______arguments = new object[] { request };
                return await
                    ((global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Net.Http.HttpContent>>)requestBuilder.BuildRestResultFuncForMethod("GenerateReport", ______typeParameters0, null)(Client, ______arguments))
                    .ConfigureAwait(false);
            }
        }
    }
}
