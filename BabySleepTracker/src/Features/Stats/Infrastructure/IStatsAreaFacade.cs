namespace BabySleepTracker.Features.Stats.Infrastructure
{
    /// <summary>
    /// Registration name of the stats facade; its helpers are static.
    /// </summary>
    public interface IStatsAreaFacade
    {
    }
}
