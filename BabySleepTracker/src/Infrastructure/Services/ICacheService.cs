namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// State shared by the screens for the whole run of the app.
/// </summary>
public interface ICacheService
{
    /// <summary>
    /// The day the lists and editors show; today when the app starts.
    /// </summary>
    DateTime SelectedDate { get; set; }
}
