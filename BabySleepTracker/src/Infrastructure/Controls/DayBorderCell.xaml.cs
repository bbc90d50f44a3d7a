/*
 * Code-behind for a XAML-compiled cell view; its constructor only loads the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayBorderCell
    {
        public DayBorderCell()
        {
            InitializeComponent();
        }
    }
}
