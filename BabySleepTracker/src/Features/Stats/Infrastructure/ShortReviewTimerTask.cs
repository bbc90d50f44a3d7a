/*
 * Timer-queue task that asks its attached stats view model to refresh controls on each run; with
 * none attached it just completes.
 */
using BabySleepTracker.Features.Stats.ViewModels;
using BabySleepTracker.Models.Common.Timer;
using System.Threading.Tasks;

namespace BabySleepTracker.Features.Stats.Infrastructure
{
    public sealed class ShortReviewTimerTask : IAppTimerTask
    {
        public Task ExecuteAsync()
        {
            ViewModel?.ForceRefresh();

            return Task.CompletedTask;
        }

        public int? Order { get; }

        public SleepStatsViewModel ViewModel { private get; set; }
    }
}
