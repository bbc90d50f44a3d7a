/*
 * Empty message sent through the event aggregator after each notes-list load.
 */
namespace BabySleepTracker.Features.Notes.List.Models
{
    public sealed class NotesListToolbarMessage
    {
    }
}
