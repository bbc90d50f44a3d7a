/*
 * Grid subclass whose constructor builds its content from the paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.UserProfile.Widget
{
    public partial class LoggedUserWidget : Grid
    {
        public LoggedUserWidget()
        {
            InitializeComponent();
        }
    }
}
