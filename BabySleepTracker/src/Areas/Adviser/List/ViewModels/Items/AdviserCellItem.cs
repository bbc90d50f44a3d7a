/*
 * Wraps one adviser record for a list cell: the record itself for navigation, first and last name
 * joined by one space, and an image read from the file the record names.
 */
using BabySleepTracker.Data.Models.Dto.Adviser;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Adviser.List.ViewModels.Items
{
    public sealed class AdviserCellItem : CellItemBase
    {
        internal AdviserCellItem(AdviserDto innerItem) => InnerItem = innerItem;

        public AdviserDto InnerItem { get; }

        public string Name => $"{InnerItem.FirstName} {InnerItem.LastName}";

        public ImageSource ImageUri => ImageSource.FromFile(InnerItem.Image);
    }
}
