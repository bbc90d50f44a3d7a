/*
 * Code-behind for a Grid whose children are declared in compiled XAML, with the constructor only
 * loading that markup.
 */
using BabySleepTracker.Areas.Events.List.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Events.List.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EventListStatsHeaderCell : Grid
{
    public EventListStatsHeaderCell()
    {
        // Builds the elements declared in the paired XAML, so skipping this call would leave the
        // grid empty.
        InitializeComponent();
    }
}
