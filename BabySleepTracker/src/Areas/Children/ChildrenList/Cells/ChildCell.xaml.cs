/*
 * Code-behind for the ChildCell XAML markup, compiled at build time; construction only loads that
 * markup.
 */
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Children.ChildrenList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChildCell
    {
        public ChildCell()
        {
            InitializeComponent();
        }
    }
}
