/*
 * Drives the onboarding slides: the constructor fills Items with four slides, Position tracks the
 * index of the current slide, and two commands either step forward or leave onboarding. Stepping
 * forward increments Position until the last index; after that, the same command replaces the
 * application's main page with the one from MainPageFactory, which the skip command does at once.
 * Each Position change also notifies IsLastScreen and ButtonText, so a bound view refreshes the
 * button label. InputTransparent serves as a busy flag shared by both commands.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using BabySleepTracker.Features.AppStartup.Onboarding.ViewModels.Items;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.AppStartup.Onboarding.ViewModels
{
    public sealed class OnboardingViewModel : ViewModelBase
    {
        #region Backing fields

        private int _position;

        #endregion

        #region Constructors

        public OnboardingViewModel()
        {
            // Slides appear in the order they are added here, and the string image names convert
            // implicitly to FileImageSource.
            this.Items.Add(new OnboardingItemViewModel(
                LocalizedResources.Onboarding_Caption_1,
                LocalizedResources.Onboarding_Text_1,
                "img_onboarding_0"));

            this.Items.Add(new OnboardingItemViewModel(
                LocalizedResources.Onboarding_Caption_2,
                LocalizedResources.Onboarding_Text_2,
                "img_onboarding_1"));

            this.Items.Add(new OnboardingItemViewModel(
                LocalizedResources.Onboarding_Caption_3,
                LocalizedResources.Onboarding_Text_3,
                "img_onboarding_2"));

            this.Items.Add(new OnboardingItemViewModel(
                LocalizedResources.Onboarding_Caption_5,
                LocalizedResources.Onboarding_Text_5,
                "img_onboarding_4"));
        }

        #endregion

        #region Commands

        public ICommand NextImageCommand => CommandHelper.Create(OnNextImage);

        public ICommand SkipCommand => CommandHelper.Create(OnSkipPage);

        #endregion

        #region Private methods

        private async System.Threading.Tasks.Task OnNextImage()
        {
            // A call made while an earlier one is still awaiting returns without acting, so
            // repeated taps cannot advance twice or replace the page twice.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // With four items the last index is 3: from Position 2 this moves to 3, and a tap at 3
            // leaves onboarding instead.
            if (Position != this.Items.Count - 1)
            {
                Position++;
            }
            else
            {
                Application.Current.MainPage = await MainPageFactory.GetMainPageAsync();
            }

            InputTransparent = false;
        }

        private async System.Threading.Tasks.Task OnSkipPage()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            Application.Current.MainPage = await MainPageFactory.GetMainPageAsync();

            InputTransparent = false;
        }

        #endregion

        #region Properties

        public ObservableCollection<OnboardingItemViewModel> Items { get; } = new ObservableCollection<OnboardingItemViewModel>();

        public int Position
        {
            get => _position;
            set
            {
                SetProperty(ref _position, value);
                // IsLastScreen and ButtonText are computed from Position, so their changes are
                // announced here; at Position 3 the button reads Continue_Verb instead of
                // Onboarding_Next.
                OnPropertyChanged(nameof(IsLastScreen));
                OnPropertyChanged(nameof(ButtonText));
            }
        }

        public bool IsLastScreen => Position == this.Items.Count - 1;

        public string ButtonText => IsLastScreen ? LocalizedResources.Continue_Verb : LocalizedResources.Onboarding_Next;

        #endregion
    }
}
