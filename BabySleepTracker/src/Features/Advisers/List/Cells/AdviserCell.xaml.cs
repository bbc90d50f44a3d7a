/*
 * Code-behind for the single consultant cell, whose XAML hosts one content control bound to an
 * AdviserCellItem.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Advisers.List.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdviserCell : ContentView
    {
        public AdviserCell()
        {
            // Builds the compiled XAML tree; its bindings resolve once a BindingContext is set.
            InitializeComponent();
        }
    }
}
