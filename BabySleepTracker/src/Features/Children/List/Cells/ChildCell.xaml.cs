/*
 * Code-behind that only builds the row's layout, which the compiled XAML defines and binds to
 * ChildCellItem.
 */
using System.Collections.Generic;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Children.List.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChildCell : Xamarin.Forms.ContentView
    {
        public ChildCell()
        {
            InitializeComponent();
        }
    }
}
