/*
 * Code-behind for a compiled XAML cell whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Cell;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TagSelectableCell
{
    public TagSelectableCell()
    {
        // Named XAML elements stay null until this call builds them.
        InitializeComponent();
    }
}
