/*
 * A Grid-based widget with no code-side logic; its layout comes entirely from the paired XAML,
 * which is compiled at build time.
 */
using BabySleepTracker.Areas.UserProfile;
using BabySleepTracker.Areas.UserProfile.ViewModels;
using BabySleepTracker.Areas.Settings.Auth;
using BabySleepTracker.Infrastructure;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.UserProfile.Widget
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExistedUserWidget : Grid
    {
        public ExistedUserWidget()
        {
            // Builds the children declared in the XAML; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
