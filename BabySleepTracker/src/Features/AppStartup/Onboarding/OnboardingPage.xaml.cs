/*
 * Builds the onboarding page from its XAML, then pads the bottom button by a value computed for
 * this page.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Features.AppStartup.Onboarding {
	public partial class OnboardingPage : SleepTrackerPage
	{
		public OnboardingPage ()
		{
			InitializeComponent ();
			// Must come after InitializeComponent, which creates btnBottom.
			btnBottom.Padding = PageHelper.GetBottomButtonMargin (this);
		}
	}
}
