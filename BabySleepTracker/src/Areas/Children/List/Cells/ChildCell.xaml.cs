/*
 * Code-behind for the child row; the constructor only loads the compiled XAML, whose bindings to a
 * ChildCellItem supply everything shown.
 */
using System.Collections.Generic;
using BabySleepTracker.Areas.Children.List.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Converters;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Children.List.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChildCell : ContentView
    {
        public ChildCell()
        {
            // Creates the declared labels, marker and check box; without this call the row stays
            // blank.
            InitializeComponent();
        }
    }
}
