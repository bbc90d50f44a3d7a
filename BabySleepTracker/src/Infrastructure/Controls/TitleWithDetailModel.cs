/*
 * Immutable record pairing a title with its detail, compared by value.
 */
namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed record TitleWithDetailModel(string Title, string Detail);
}
