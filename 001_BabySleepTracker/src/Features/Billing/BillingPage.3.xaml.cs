/*
 * Code-behind for a page built from compiled XAML; the Preserve attribute keeps its members from
 * being stripped by the linker.
 */
using BabySleepTracker.Features.Billing.ViewModels;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;
using FontAttributes = Xamarin.Forms.FontAttributes;
using ScrollView = Xamarin.Forms.ScrollView;

namespace BabySleepTracker.Features.Billing;

[Preserve(AllMembers = true)]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BillingPage : SleepTrackerPage
{
    public BillingPage()
    {
        // Builds the controls declared in the XAML; named elements stay null until this runs.
        InitializeComponent();
    }
}
