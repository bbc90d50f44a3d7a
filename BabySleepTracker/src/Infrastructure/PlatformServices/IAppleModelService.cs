namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface IAppleModelService
    {
        /// <summary>
        /// Checks for the small-screen iPhone models named in the member.
        /// </summary>
        bool Is5SOrSE2016 { get; }

        /// <summary>
        /// Checks for the large-screen Pro Max iPhone models.
        /// </summary>
        bool IsProMax { get; }
    }
}
