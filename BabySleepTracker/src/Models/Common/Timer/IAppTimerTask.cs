/*
 * A job that the app's timer queue (App.TimerQueue) runs on each tick.
 */
using System.Threading.Tasks;

namespace BabySleepTracker.Models.Common.Timer;

public interface IAppTimerTask
{
    Task ExecuteAsync();

    int? Order { get; }
}
