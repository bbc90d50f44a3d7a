/*
 * Collects a first child's name and birthday, saves it as the selected child, and then swaps in
 * the app's main page. OnSave checks the name and stores the child on a background thread. It then
 * clears the shared ChildrenRepository cache, notifies the sleep widget, and on iOS 14.4 or later
 * requests the transparency permission before replacing Application.Current.MainPage. OnClose lets
 * the user leave only once the repository holds at least one child.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.AppStartup.StartupChild
{
    public sealed class StartupChildViewModel : ViewModelBase
    {
        private string _name;
        /// <summary>
        /// The birthday starts as today, which is also the latest date the picker allows through
        /// MaximumDate.
        /// </summary>
        private DateTime _birthday = NodaTimeHelper.Today;

        private readonly IChildrenRepository _childrenRepository = DependencyContainer.Current.Resolve<IChildrenRepository>();

        public ICommand SaveCommand => CommandHelper.Create(OnSave);

        private async Task OnSave()
        {
            // Returns without saving while the view is input-transparent.
            if (InputTransparent)
                return;

            if (string.IsNullOrEmpty(Name))
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.ChildEditor_Validation_Error1);
                return;
            }

            ShowAnimation();

            try
            {
                var newChild = new ChildDto { Name = Name, Birthday = Birthday, IsSelected = true };

                // The repository write runs off the UI thread so the busy animation stays
                // responsive.
                await Task.Run(() =>
                {
                    _childrenRepository.AddOrUpdate(newChild, true);
                });

                // Clearing the static cache makes the next read load the child just added.
                ChildrenRepository.Cache = null;

                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());

                if (DeviceHelper.IsIos && VersionHelper.IsEqualOrGreater(14, 4))
                {
                    var requestPermission = DependencyService.Get<IAppTransparencyPermission>();

                    await requestPermission.RequestAsync();
                }

                // Replacing MainPage leaves the startup flow, so this runs only after the save and
                // the permission request.
                Application.Current.MainPage = await MainPageFactory.GetMainPageAsync();
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);

                await PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);
            }

            // Reached after both success and a caught error, so the animation never stays on
            // screen.
            HideAnimation();
        }

        protected override async void OnClose()
        {
            // Leaving is refused while no child exists, because the app needs at least one.
            if (!_childrenRepository.Any())
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.ChildEditor_Error_ZeroChildren);

                return;
            }

            await Shell.Current.GoBack();
        }

        /// <summary>
        /// A new FormattedString is built on every read of the property.
        /// </summary>
        public FormattedString TopText => new()
        {
            Spans =
            {
                SpanFactory.Primary(LocalizedResources.ChildEditor_FirstLaunch1, FontSizes.Header, FontAttributes.Bold),
                new LineBreak(4),
                new LineBreak(4),
                new LineBreak(4),
                new LineBreak(4),
                SpanFactory.Secondary(LocalizedResources.ChildEditor_FirstLaunch2, FontSizes.Body)
            }
        };

        public string Name
        {
            get => _name;
            set
            {
                SetProperty(ref _name, value);

                // IsModified is computed from Name, so bindings must be told it changed too.
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public DateTime Birthday { get => _birthday; set => SetProperty(ref _birthday, value); }

        public DateTime MaximumDate => NodaTimeHelper.Today;

        public bool IsModified => !string.IsNullOrEmpty(Name);
    }
}
