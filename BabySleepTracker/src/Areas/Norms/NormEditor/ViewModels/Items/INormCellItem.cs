/*
 * Norm editor cell contract: says which input the cell edits and whether the entered value is
 * valid.
 */
using BabySleepTracker.Areas.Norms.NormEditor.Models;

namespace BabySleepTracker.Areas.Norms.NormEditor.ViewModels.Items;

public interface INormCellItem
{
    NormInputTypeEnum InputType { get; }

    bool IsUserInputValid { get; }
}
