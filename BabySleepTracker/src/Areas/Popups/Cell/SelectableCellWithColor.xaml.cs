/*
 * Code-behind for another selector layout cell; InitializeComponent builds the visuals declared in
 * its paired XAML markup.
 */
using BabySleepTracker.Infrastructure.Controls.Selectors;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Cell
{
    public partial class SelectableCellWithColor : SelectorLayout
    {
        public SelectableCellWithColor()
        {
            InitializeComponent();
        }
    }
}
