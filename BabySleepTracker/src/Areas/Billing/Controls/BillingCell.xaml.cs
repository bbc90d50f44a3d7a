/*
 * Code-behind for the offer card; its markup binds a BillingCellItem's text, active highlight and
 * tap command, and this constructor loads it.
 */
namespace BabySleepTracker.Areas.Billing.Controls
{
	using BabySleepTracker.Infrastructure.Helpers;

	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	/// <summary>
	/// Defines the <see cref="BillingCell" />.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BillingCell
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BillingCell"/> class.
		/// </summary>
		public BillingCell()
		{
			// Builds the labels, badge and IsActive trigger from the compiled XAML; without it the
			// card shows nothing.
			this.InitializeComponent();
		}
	}
}
