/*
 * Code-behind for the two-column consultant cell, whose XAML binds one content control to the
 * item's LeftCell.
 */
using System.Collections.Generic;
using BabySleepTracker.Features.Advisers.List.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Advisers.List.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdviserDoubleCell : Grid
    {
        public AdviserDoubleCell()
        {
            // Loads the compiled XAML; the OneTime bindings for padding and LeftCell ignore later
            // item property changes.
            InitializeComponent();
        }
    }
}
