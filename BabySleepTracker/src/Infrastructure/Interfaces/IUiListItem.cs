/*
 * Position data for a list item: index and first or last flags, all settable.
 */
namespace BabySleepTracker.Infrastructure.Interfaces
{
    public interface IUiListItem
    {
        int Index { get; set; }
        bool IsFirst { get; set; }
        bool IsLast { get; set; }
    }
}
