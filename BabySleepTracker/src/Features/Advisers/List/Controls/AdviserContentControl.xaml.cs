/*
 * Code-behind for a rounded, clipped card whose picture, name badge and tap command all come from
 * compiled XAML.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Advisers.List.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdviserContentControl : Frame
    {
        public AdviserContentControl()
        {
            // Builds the XAML tree; OneTime bindings read each AdviserCellItem once, and taps pass
            // that item itself.
            InitializeComponent();
        }
    }
}
