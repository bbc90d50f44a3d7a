/*
 * Content view whose layout is defined in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Common.Faq.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaqCell : ContentView
    {
        public FaqCell()
        {
            // Builds the XAML-declared children; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
