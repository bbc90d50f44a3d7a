using BabySleepTracker.Features.Billing.ViewModels;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Billing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillingPage : SleepTrackerPage
    {
        public BillingPage()
        {
            InitializeComponent();
        }
    }
}
