/*
 * Shows one release note item and records that it was seen. Text items open an information popup,
 * while URL items open a confirmation popup that launches the link in the browser when accepted.
 * Afterwards, an item that is not yet closed is marked as old in the repository.
 */
using System.Threading.Tasks;
using BabySleepTracker.Data.Models.Db.ReleaseNotes;
using BabySleepTracker.Data.Models.Dto.ReleaseNotes;
using BabySleepTracker.Data.Repositories.ReleaseNotes;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.WebApi;
using BabySleepTracker.Resources;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class FaqFacade : IFaqFacade 
    {
        private readonly IReleaseNotesRepository _releaseNotesRepository;

        public async Task ReadAndShowAsync(ReleaseNoteDto item)
        {
            // A null item does nothing.
            if (item != null)
            {
                if (item.ContentType == ReleaseNoteContentTypeEnum.Text)
                {
                    await PopupManager.ShowInformationAsync(item.Title, item.Detail);
                }
                else if (item.ContentType == ReleaseNoteContentTypeEnum.Url)
                {
                    var open = await PopupManager.ShowConfirmationAsync(LocalizedResources.GoToUrl, item.Url);
                    
                    if (open)
                    {
                        await Browser.OpenAsync(item.Url);
                    }
                }

                // Marking happens even when the user declines to open the URL, and also for
                // content types other than Text and Url.
                if (item.IsClosed == false)
                {
                    // The repository call runs through Task.Run, off the calling thread. Awaiting
                    // it means the item is already marked when this method completes.
                    await Task.Run(() => { _releaseNotesRepository.MarkAsOld(item.DbId); });
                }
            }
        }

        public FaqFacade(IReleaseNotesRepository releaseNotesRepository)
        {
            _releaseNotesRepository = releaseNotesRepository;
        }
    }
}
