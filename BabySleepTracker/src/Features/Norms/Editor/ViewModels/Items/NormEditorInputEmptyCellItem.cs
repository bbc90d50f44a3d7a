using BabySleepTracker.Features.Norms.Editor.Models;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;

namespace BabySleepTracker.Features.Norms.Editor.ViewModels.Items
{
    /// <summary>
    /// The "Add" box under the norm rows; its TapCommand offers the norms not yet on the page.
    /// </summary>
    public sealed class NormEditorInputEmptyCellItem : CellItemBase, INormCellItem
    {
        public NormInputTypeEnum InputType => NormInputTypeEnum.Empty;

        public bool IsUserInputValid => true;
    }
}
