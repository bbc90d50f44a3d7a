using BabySleepTracker.Infrastructure.Controls.Popups;

namespace BabySleepTracker.Features.Popups.Common;

public partial class ColorPickerPopup : PopupBaseWithResult<string>
{
}
