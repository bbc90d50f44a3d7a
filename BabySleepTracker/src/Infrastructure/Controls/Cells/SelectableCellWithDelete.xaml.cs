/*
 * Code-behind for a selectable cell built on InputBorder, whose layout is compiled from its XAML
 * at build time.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectableCellWithDelete : InputBorder
    {
        public SelectableCellWithDelete()
        {
            // This generated call builds the child views declared in the XAML; without it the cell
            // renders empty.
            InitializeComponent();
        }
    }
}
