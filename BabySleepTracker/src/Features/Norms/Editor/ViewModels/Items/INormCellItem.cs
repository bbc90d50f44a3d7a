/*
 * A norm editor cell exposes which norm value it edits and whether the user's input passes
 * validation.
 */
using BabySleepTracker.Features.Norms.Editor.Models;

namespace BabySleepTracker.Features.Norms.Editor.ViewModels.Items
{
    public interface INormCellItem
    {
        NormInputTypeEnum InputType { get; }
        bool IsUserInputValid { get; }
    }
}
