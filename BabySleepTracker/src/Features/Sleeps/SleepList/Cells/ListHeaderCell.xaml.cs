/*
 * Code-behind for the sleep list header view, whose constructor loads the layout declared in the
 * paired XAML.
 */
namespace BabySleepTracker.Features.Sleeps.SleepList.Cells {
    using Refit;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class ListHeaderCell : ContentView {
        
        public ListHeaderCell() {
            // Without this call the view has no label, and the Text and LeftRightPadding bindings
            // never apply.
            this.InitializeComponent();
        }
    }
}
