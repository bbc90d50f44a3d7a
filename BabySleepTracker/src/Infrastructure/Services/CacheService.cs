using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Services;

/// <inheritdoc cref="ICacheService" />
public class CacheService : ICacheService
{
    /// <inheritdoc cref="ICacheService.SelectedDate" />
    public DateTime SelectedDate { get; set; } = NodaTimeHelper.Today;
}
