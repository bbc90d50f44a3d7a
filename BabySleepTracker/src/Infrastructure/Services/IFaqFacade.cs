/*
 * Reads and shows a release-note item asynchronously.
 */
using System.Threading.Tasks;
using BabySleepTracker.Data.Models.Dto.ReleaseNotes;

namespace BabySleepTracker.Infrastructure.Services;

public interface IFaqFacade
{
    Task ReadAndShowAsync(ReleaseNoteDto item);
}
