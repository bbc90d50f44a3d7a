/*
 * A Frame-based control whose content is declared in its XAML, which is compiled ahead of time
 * rather than parsed at runtime.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Adviser.AdviserList.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdviserContentControl : Frame
    {
        #region Construction

        public AdviserContentControl()
        {
            // Builds the elements declared in the XAML; named elements stay null until this
            // returns.
            InitializeComponent();
        }

        #endregion
    }
}
