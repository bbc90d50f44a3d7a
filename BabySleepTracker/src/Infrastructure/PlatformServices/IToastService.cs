/*
 * Shows a toast described by a ToastConfig.
 */
namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface IToastService
    {
        void ShowToast(ToastConfig config);
    }
}
