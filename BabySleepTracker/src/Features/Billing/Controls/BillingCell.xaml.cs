/*
 * Code-behind for a tappable bordered card whose layout, bindings to a BillingCellItem and
 * active-state accent border are all defined in its compiled XAML.
 */
using BabySleepTracker.Features.Billing.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls.Borders;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Billing.Controls
{
    /// <summary>
    /// Billing subscription item control.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillingCell : InputBorderWithTap
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BillingCell"/> class.
        /// </summary>
        public BillingCell()
        {
            // Loads the markup, including the tap command binding; without this call the card
            // stays empty and tapping does nothing.
            InitializeComponent();
        }
    }
}
