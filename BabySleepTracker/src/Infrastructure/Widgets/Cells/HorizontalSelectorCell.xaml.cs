/*
 * Code-behind for a selector cell whose content, bindings and first/last margin triggers all come
 * from the paired XAML markup.
 */
using BabySleepTracker.Infrastructure.Widgets.Selectors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Widgets.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorizontalSelectorCell : SelectorLayout
    {
        public HorizontalSelectorCell()
        {
            // Builds the label, padding, bindings and triggers from the compiled XAML; without
            // this call the cell stays empty and unbound.
            InitializeComponent();
        }
    }
}
