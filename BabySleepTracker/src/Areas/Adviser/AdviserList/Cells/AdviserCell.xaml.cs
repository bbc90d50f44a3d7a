/*
 * Code-behind for a XAML view derived from ContentView; its layout and bindings live in the
 * markup.
 */
using BabySleepTracker.Areas.Adviser.AdviserList.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Adviser.AdviserList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdviserCell : ContentView
    {
        public AdviserCell()
        {
            // Builds the child views from the compiled XAML; must run before any named element is
            // touched.
            InitializeComponent();
        }
    }
}
