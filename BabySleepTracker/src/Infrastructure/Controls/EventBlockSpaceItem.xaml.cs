/*
 * Code-behind for a XAML-compiled view whose constructor only loads its markup.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventBlockSpaceView
    {
        public EventBlockSpaceView()
        {
            InitializeComponent();
        }
    }
}
