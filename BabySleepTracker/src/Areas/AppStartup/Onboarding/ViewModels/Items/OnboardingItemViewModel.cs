/*
 * Immutable data for one intro page: its caption, body text and the image shown with it.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Areas.AppStartup.Onboarding.ViewModels.Items
{
	public sealed class OnboardingItemViewModel
	{
		public OnboardingItemViewModel(string title, string text, FileImageSource image)
		{
			Title = title;
			Text = text;
			Image = image;
		}

		public string Title { get; }
		public string Text { get; }
		public FileImageSource Image { get; }
	}
}
