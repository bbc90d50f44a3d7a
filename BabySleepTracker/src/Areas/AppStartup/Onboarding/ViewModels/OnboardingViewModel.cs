/*
 * Drives the intro carousel: four fixed pages, a Position the view binds to, and one button that
 * steps forward until the last page and then swaps the application's main page for the real one.
 * IsLastScreen and ButtonText are derived from Position, so its setter announces them too.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.AppStartup.Onboarding.ViewModels.Items;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.AppStartup.Onboarding.ViewModels
{
	public sealed class OnboardingViewModel : ViewModelBase
	{
		private int _position;
		private ObservableCollection<OnboardingItemViewModel> _items = new();

		public OnboardingViewModel()
		{
			Items = new ObservableCollection<OnboardingItemViewModel>
					{
						new OnboardingItemViewModel(
							LocalizedResources.Onboarding_Caption_1,
							LocalizedResources.Onboarding_Text_1,
							"img_onboarding_0"),
						new OnboardingItemViewModel(
							LocalizedResources.Onboarding_Caption_2,
							LocalizedResources.Onboarding_Text_2,
							"img_onboarding_1"),
						new OnboardingItemViewModel(
							LocalizedResources.Onboarding_Caption_3,
							LocalizedResources.Onboarding_Text_3,
							"img_onboarding_2"),
						new OnboardingItemViewModel(
							LocalizedResources.Onboarding_Caption_5,
							LocalizedResources.Onboarding_Text_5,
							"img_onboarding_4"),
					};
		}

		public ICommand BeginWorkCommand => CommandHelper.Create(OnBeginWork);

		private async Task OnBeginWork()
		{
			// Any page but the last just advances. With four pages, Position goes 0, 1, 2, 3, and
			// only a press at 3 leaves onboarding.
			if (Position != Items.Count - 1)
			{
				Position += 1;
				return;
			}

			var mainWindow = Xamarin.Forms.Application.Current;
			mainWindow.MainPage = await MainPageHelper.GetMainPageAsync();
		}

		public ObservableCollection<OnboardingItemViewModel> Items
		{
			get => _items;
			private set => SetProperty(ref _items, value);
		}

		public int Position
		{
			get => _position;
			set
			{
				// The derived properties have no backing fields, so the view refreshes the button
				// label only when they are raised here.
				SetProperty(ref _position, value);
				OnPropertyChanged(nameof(IsLastScreen));
				OnPropertyChanged(nameof(ButtonText));
			}
		}

		public bool IsLastScreen => Position == Items.Count - 1;
		public string ButtonText => !IsLastScreen ? LocalizedResources.Onboarding_Next : LocalizedResources.Onboarding_Begin;
	}
}
