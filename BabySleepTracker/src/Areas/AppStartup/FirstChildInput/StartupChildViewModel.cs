/*
 * View model for entering a first child at startup. Name and Birthday hold the input, and Birthday
 * starts at today. SaveCommand checks the name, stores a new selected child through the children
 * repository on a background task, saves its id in settings, notifies the sleep widget and
 * replaces the application's main page. OnClose keeps the user on this screen while the repository
 * has no children.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.AppStartup.FirstChildInput
{
    public sealed class StartupChildViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Resolved once when the view model is created; both saving and closing use it.
        /// </summary>
        private readonly IChildrenRepository _childrenRepository = DependencyContainer.Current.Resolve<IChildrenRepository>();

        private string _name;
        private DateTime _birthday = NodaTimeHelper.Today;

        #endregion


        #region Properties

        public ICommand SaveCommand => CommandHelper.Create(OnSave);

        private async Task OnSave()
        {
            // A save requested while InputTransparent is true is dropped without any feedback.
            if (InputTransparent)
                return;

            // Validation happens before ShowAnimation, so an empty or null name returns without
            // needing HideAnimation.
            if (string.IsNullOrEmpty(Name))
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.ChildEditor_Validation_Error1);
                return;
            }

            ShowAnimation();
            try
            {
                var newChild = new ChildDto
                {
                    Name = Name,
                    Birthday = Birthday,
                    IsSelected = true,
                };

                await Task.Run(() => _childrenRepository.AddOrUpdate(newChild));

                AppSettings.SelectedChildId = newChild.DbId;
                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());

                // This runs only after the selected id and widget message are sent.
                Application.Current.MainPage = await MainPageHelper.GetMainPageAsync();
            }
            catch (Exception ex)
            {
                // On failure the exception is logged and its message is shown. HideAnimation
                // follows the try/catch, so it runs on both success and failure.
                LogService.Current.Error(ex);
                await PopupManager.ShowErrorAsync(ex.Message);
            }
            HideAnimation();
        }

        protected override async void OnClose()
        {
            // With zero children, closing shows an error and stays put. Otherwise it navigates
            // back.
            if (!_childrenRepository.Any())
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.ChildEditor_Error_ZeroChildren);
            }
            else
            {
                await Shell.Current.GoBack();
            }
        }


        public FormattedString Header
        {
            get
            {
                // A new FormattedString is built on each get: a bold caption, two line breaks,
                // then the body text.
                return new FormattedString
                {
                    Spans =
                    {
                        new Span
                        {
                            Text = LocalizedResources.ChildEditor_FirstLaunch1
                        }
                        .Font(FontHelper.CaptionFontSize, FontAttributes.Bold),

                        new LineBreak(4),
                        new LineBreak(4),

                        new Span
                        {
                            Text = LocalizedResources.ChildEditor_FirstLaunch2
                        }
                        .Font(FontHelper.PrimaryTextFontSize, FontAttributes.None)
                    },
                };
            }
        }


        public string Name
        {
            get => _name;
            set
            {
                SetProperty(ref _name, value);
                // IsModified is derived from Name, so its change is raised on every Name set.
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public DateTime Birthday
        {
            get => _birthday;
            set => SetProperty(ref _birthday, value);
        }

        public DateTime MaximumDate => NodaTimeHelper.Today;

        /// <summary>
        /// For example, "" gives false and "Mia" gives true.
        /// </summary>
        public bool IsModified => !string.IsNullOrEmpty(Name);

        #endregion
    }
}
