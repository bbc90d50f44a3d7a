/*
 * Backs the page for adding or editing a child: name, birthday and light and dark colors.
 * OnAppearingAsync loads the passed child, or a blank one, and keeps a clone as the baseline that
 * IsValid compares the edited fields against. The color commands open a picker and store only
 * confirmed choices. OnSave validates the name, builds a DTO, inserts or updates it on a
 * background task, flags the children list for refresh, notifies the widget and selection
 * listeners, then navigates back.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Data;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Messages.Children;
using BabySleepTracker.Models.Messages.Widget;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Children.Editor
{
    public sealed class ChildEditorViewModel : ViewModelBase
    {
        #region Fields
        private readonly IChildrenRepository _childrenRepository;
        private string _pageTitle;
        /// <summary>
        /// Starts as an empty DTO so IsValid can read its fields before OnAppearingAsync replaces
        /// it; its DbId decides insert versus update on save.
        /// </summary>
        private ChildDto _originalItem = new ChildDto();
        private string _name;
        private DateTime _birthday = NodaTimeHelper.Today;
        private string _colorLight;
        private string _colorDark;
        #endregion

        #region Ctor
        public ChildEditorViewModel()
        {
            _childrenRepository = DependencyContainer.Current.Resolve<IChildrenRepository>();
        }
        #endregion

        #region ICommands
        /// <summary>
        /// Each read of these properties builds a new command around the matching handler.
        /// </summary>
        public ICommand SaveCommand => CommandHelper.Create(OnSave);
        public ICommand SelectLightColorCommand => CommandHelper.Create(OnSelectColor);
        public ICommand SelectDarkColorCommand => CommandHelper.Create(OnSelectDarkColor);
        #endregion

        #region Commands
        /// <summary>
        /// InputTransparent acts as a re-entry guard: a second tap while the picker is open returns
        /// at once, and the flag is cleared after the picker closes.
        /// </summary>
        private async System.Threading.Tasks.Task OnSelectColor()
        {
            if (InputTransparent) return;

            InputTransparent = true;

            (bool result, string resultColor) = await PopupManager.ShowColorPickerAsync(ColorLight);
            // A cancelled picker leaves the current color unchanged.
            if (result)
            {
                ColorLight = resultColor;
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Same flow as OnSelectColor, applied to the dark color.
        /// </summary>
        private async System.Threading.Tasks.Task OnSelectDarkColor()
        {
            if (InputTransparent) return;

            InputTransparent = true;

            (bool result, string resultColor) = await PopupManager.ShowColorPickerAsync(ColorDark);
            if (result)
            {
                ColorDark = resultColor;
            }

            InputTransparent = false;
        }

        private async System.Threading.Tasks.Task OnSave()
        {
            if (InputTransparent) return;

            // A null or empty name shows a localized error and stops before the busy animation or
            // any write.
            if (string.IsNullOrEmpty(Name))
            {
                await PopupManager.ShowErrorAsync(Resources.LocalizedResources.ChildEditor_Validation_Error1);
                return;
            }

            ShowAnimation();

            try
            {
                // A fresh DTO is built rather than mutating _originalItem, so the baseline stays
                // intact if the save throws; DbId is carried over so an existing child is updated
                // in place.
                var childForSave = new ChildDto
                {
                    DbId = _originalItem.DbId,
                    Name = Name,
                    Birthday = Birthday,
                    ColorLight = ColorLight,
                    ColorDark = ColorDark
                };

                await System.Threading.Tasks.Task.Run(() =>
                {
                    // The cached child is cleared before either write path runs.
                    InMemoryCache.Child = null;

                    if (_originalItem.DbId == 0)
                    {
                        _childrenRepository.AddAndSetSelected(childForSave);
                        // The selected id is read back from childForSave after the add, so it
                        // takes whatever DbId the add left on that object.
                        AppSettings.SelectedChildId = childForSave.DbId;
                    }
                    else
                    {
                        _childrenRepository.AddOrUpdate(childForSave);
                    }
                });

                // The list page is flagged for a data refresh, the widget and child selection
                // listeners are notified, and only then does navigation go back.
                NavigationHelper.Add("ChildrenListPage", NeedRefreshDataKey);
                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
                EventAggregator.SendMessage(new ChildSelectionFromListMessage());
                await Shell.Current.GoBack();
            }
            catch (Exception exception)
            {
                LogService.Current.Error(exception);
            }

            HideAnimation();
        }
        #endregion

        #region Props
        public string PageTitle
        {
            get => _pageTitle;
            private set => SetProperty(ref _pageTitle, value);
        }

        public string Name
        {
            get => _name;
            set
            {
                SetProperty(ref _name, value);
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public DateTime Birthday
        {
            get => _birthday;
            set
            {
                SetProperty(ref _birthday, value);
                OnPropertyChanged(nameof(IsValid));
            }
        }

        /// <summary>
        /// Evaluated on every read, this caps the birthday picker at today.
        /// </summary>
        public DateTime MaximumDate => NodaTimeHelper.Today;

        public string ColorLight
        {
            get => _colorLight;
            private set
            {
                SetProperty(ref _colorLight, value);
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public string ColorDark
        {
            get => _colorDark;
            private set
            {
                SetProperty(ref _colorDark, value);
                OnPropertyChanged(nameof(IsValid));
            }
        }

        /// <summary>
        /// True only for a non-blank name when at least one field differs from the baseline. The
        /// name comparison ignores case, but the colors compare exactly. For example, changing only
        /// "Mia" to "mia" yields false.
        /// </summary>
        public bool IsValid => !string.IsNullOrWhiteSpace(Name) && (!string.Equals(Name, _originalItem.Name, StringComparison.OrdinalIgnoreCase)
            || !Birthday.Equals(_originalItem.Birthday) || !string.Equals(ColorLight, _originalItem.ColorLight) || !string.Equals(ColorDark, _originalItem.ColorDark));
        #endregion

        #region UI Actions
        public override System.Threading.Tasks.Task OnAppearingAsync(System.Collections.Generic.IDictionary<string, object> navParameters)
        {
            // With no child passed under ChildForEditKey, a new DTO with today's birthday and the
            // default colors is used.
            ChildDto data = ParseNavParameters<ChildDto>(navParameters, ChildEditorPage.ChildForEditKey, new ChildDto { Birthday = NodaTimeHelper.Today,ColorLight=DefaultColors.ChildLight,ColorDark=DefaultColors.ChildDark });
            // The clone is taken before the setters run, so IsValid stays false until the user
            // actually changes something.
            _originalItem = data.Clone();
            Name = data.Name;
            Birthday = data.Birthday;
            ColorLight = data.ColorLight;
            ColorDark = data.ColorDark;

            // A DbId of 0 marks a new child and selects the new-child title.
            PageTitle = data.DbId == 0 ? Resources.LocalizedResources.ChildEditor_NewChildTitle : Resources.LocalizedResources.ChildEditor_EditChildTitle;

            return base.OnAppearingAsync(navParameters);
        }
        #endregion
    }
}
