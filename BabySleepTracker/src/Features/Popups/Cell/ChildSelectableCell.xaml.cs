/*
 * Code-behind for a XAML-defined selectable cell whose markup binds selection, tap command and the
 * bound item itself as command parameter.
 */
using Xamarin.Forms.Xaml;
using BabySleepTracker.Infrastructure.Controls.Selectors;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Controls;

namespace BabySleepTracker.Features.Popups.Cell
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChildSelectableCell : SelectorLayout
    {
        public ChildSelectableCell()
        {
            // Builds the compiled XAML tree and its bindings, so controls exist only after this
            // call.
            InitializeComponent();
        }
    }
}
