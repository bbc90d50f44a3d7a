/*
 * Item wrappers for list rows. One exposes a single adviser's display name and image, and the
 * other holds the two advisers shown side by side in a double row.
 */
using BabySleepTracker.Data.Models.Dto.Adviser;
using Xamarin.Forms;
using XamarinForms.Core.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Adviser.AdviserList.ViewModels.Items
{
    public sealed class AdviserCellItem : CellItemBase
    {
        internal AdviserCellItem (AdviserDto innerItem)
        {
            InnerItem = innerItem;
        }

        public AdviserDto InnerItem { get; }

        /// <summary>
        /// C# concatenation treats a null part as empty, so a missing last name gives a name with a
        /// trailing space.
        /// </summary>
        public string Name => InnerItem.FirstName + " " + InnerItem.LastName;

        public ImageSource ImageUri => ImageSource.FromFile(InnerItem.Image);
    }
    
    public sealed class AdviserDoubleCellItem : CellItemBase
    {
        /// <summary>
        /// right is null when the row holds the last adviser of an odd-length list.
        /// </summary>
        public AdviserDoubleCellItem(AdviserCellItem left, AdviserCellItem right)
        {
            LeftCell = left;
            RightCell = right;
        }
        
        public AdviserCellItem LeftCell { get; }
        
        public AdviserCellItem RightCell { get; }
    }
}
