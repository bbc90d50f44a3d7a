/*
 * Wraps one adviser record for a list cell and exposes its full name as first and last name joined
 * by a space, plus a picture loaded from the file named by Image.
 */
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Adviser;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Advisers.List.ViewModels.Items
{
    public sealed class AdviserCellItem : CellItemBase
    {
        internal AdviserCellItem( AdviserDto innerItem )
        {
            InnerItem = innerItem ;
        }

        public AdviserDto InnerItem { get ; }

        public string Name => $"{InnerItem.FirstName} {InnerItem.LastName}" ;

        public ImageSource ImageUri => ImageSource.FromFile(InnerItem.Image) ;
    }
}
