/*
 * Holds the fixed caption, body text and image for one onboarding slide; all three are set in the
 * constructor and never change afterwards.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.AppStartup.Onboarding.ViewModels.Items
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
