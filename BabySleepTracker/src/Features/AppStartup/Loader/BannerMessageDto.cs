/*
 * Carries the title and detail text of the loader's sale banner.
 */
namespace BabySleepTracker.Features.AppStartup.Loader
{
    public record BannerMessageDto
    {
        public string Title  { get ; set ; }
        
        public string Detail { get ; set ; }
    }
}
