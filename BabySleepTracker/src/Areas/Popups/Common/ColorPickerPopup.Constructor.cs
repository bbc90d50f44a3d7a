/*
 * Builds the color picker popup's view by loading its markup; the popup yields a string result.
 */
using BabySleepTracker.Infrastructure.Controls.Popups;

namespace BabySleepTracker.Areas.Popups.Common
{
    public partial class ColorPickerPopup : PopupBaseWithResult<string>
    {
        public ColorPickerPopup()
        {
            InitializeComponent();
        }
    }
}
