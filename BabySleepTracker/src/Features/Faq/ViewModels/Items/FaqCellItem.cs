/*
 * Wraps one release-note DTO as a list cell and exposes it unchanged as InnerItem for the tap
 * handler.
 */
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.ReleaseNotes;

namespace BabySleepTracker.Features.Faq.ViewModels.Items
{
    public sealed  class FaqCellItem : CellItemBase
    {
        public ReleaseNoteDto InnerItem { get; }
        
        public FaqCellItem(ReleaseNoteDto item)
        {
            InnerItem = item;   
        }
    }
}
