using BabySleepTracker.Models.Rest.Sync.Request;
using BabySleepTracker.Models.Rest.Sync.Response;
using Refit;
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Rest.Services
{
    /// <summary>
    /// Refit client for the sync endpoints; every call names the link it works on in its body.
    /// </summary>
    public interface ISyncApi
    {
        [Post("/sync/checkdata")]
        Task<ApiResponse<CheckDataResponse>> CheckData([Body] CheckDataRequest request);

        [Post("/sync/checkrelevance")]
        Task<ApiResponse<CheckResponse>> CheckRelevance([Body] RelevanceRequest request);

        [Post("/sync/upload")]
        Task<ApiResponse<UploadResponse>> Upload([Body] UploadRequest request);

        [Post("/sync/clear")]
        Task<ApiResponse<string>> Clear([Body] ClearRequest request);

        [Post("/sync/download")]
        Task<ApiResponse<DownloadResponse>> Download([Body] DownloadRequest request);
    }
}
