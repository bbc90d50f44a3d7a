/*
 * Timer task that refreshes an attached notification list view model whenever it runs, and does
 * nothing while none is attached.
 */
using BabySleepTracker.Features.Notifications.List.ViewModels;
using BabySleepTracker.Models.Common.Timer;
using System.Threading.Tasks;

namespace BabySleepTracker.Features.Notifications.List.Infrastructure
{
    public sealed class NotificationListTimerTask : IAppTimerTask
    {
        public async Task ExecuteAsync()
        {
            // The view model can be set or cleared at any time, so a null one means there is
            // nothing to refresh.
            if (ViewModel != null)
                await ViewModel.ForceRefresh();
        }

        public int? Order { get; }

        public NotificationListViewModel ViewModel { private get; set; }
    }
}
