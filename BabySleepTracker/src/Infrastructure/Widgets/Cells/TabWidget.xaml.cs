/*
 * Code-behind with no logic of its own; the caption, selection colours and tap command all come
 * from bindings in the markup.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Widgets.Layouts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Widgets.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabWidget : StackLayoutWithTap
    {
        public TabWidget()
        {
            // Builds the label and bar from the markup, so nothing shows or binds without this
            // call.
            InitializeComponent();
        }
    }
}
