/*
 * Backs the editor screen for one event category. On appearing, it loads the category passed in
 * the navigation parameters, keeps a clone as the baseline, and exposes the text and two colors
 * for binding. IsValid compares the edited values with that baseline, and every setter raises
 * IsValid again so bound controls follow the edits. The color commands open a picker popup, and
 * saving rejects duplicate text before passing a new DTO to the category service and navigating
 * back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.Events.CategoryEditor
{
    public sealed class EventCategoryEditorViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// Starts as an empty DTO so IsValid can read _original.Text before the first appearance
        /// without a null dereference.
        /// </summary>
        private EventCategoryDto _original = new EventCategoryDto();
        private string _textInput;
        private string _colorLight;
        private string _colorDark;
        private readonly IEventCategoryRepository _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();
        private readonly IEventCategoryService _eventCategoryService = DependencyContainer.Current.Resolve<IEventCategoryService>();

        #endregion


        #region Overriden methods

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Reloads only on the first appearance or when NeedRefreshDataKey is present, so
            // returning to this page otherwise keeps the user's unsaved edits.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                IsInitCompleted = true;
                ShowAnimation();

                var category = ParseNavParameters(navParameters, EventCategoryEditorPage.CategoryKey, new EventCategoryDto());

                // The clone is the baseline for IsValid and supplies DbId and Order when saving.
                _original = category.Clone();

                // Backing fields are written directly so that IsValid is notified once below
                // instead of once per field.
                _textInput = category.Text;
                OnPropertyChanged(nameof(TextInput));

                _colorLight = category.ColorLight;
                OnPropertyChanged(nameof(ColorLight));

                _colorDark = category.ColorDark;
                OnPropertyChanged(nameof(ColorDark));

                HideAnimation();
            }

            OnPropertyChanged(nameof(IsValid));

            return base.OnAppearingAsync(navParameters);
        }

        #endregion


        #region Public properties

        public ICommand SelectLightColorCommand => CommandHelper.Create(OnSelectLightColor);

        public ICommand SelectDarkColorCommand => CommandHelper.Create(OnSelectDarkColor);

        public ICommand SaveCommand => CommandHelper.Create(OnSave);

        public string TextInput
        {
            get => _textInput;
            set
            {
                SetProperty(ref _textInput, value);
                OnPropertyChanged(nameof(IsValid));
            }
        }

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
        /// Valid needs non-empty text plus at least one change. With original text "Walk" and the
        /// same colors, "Walk" is false, "walk" is true because the ordinal comparison is
        /// case-sensitive, and "" is always false.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(TextInput) && (!string.Equals(TextInput, _original.Text)
            || ColorLight != _original.ColorLight || ColorDark != _original.ColorDark);
        #endregion


        #region Private methods

        private async Task OnSelectLightColor()
        {
            // InputTransparent serves as a busy flag, so a second tap while the picker is open
            // returns at once.
            if (InputTransparent) return;
            InputTransparent = true;

            var (result, color) = await PopupManager.ShowColorPickerAsync(ColorLight);

            // A cancelled picker returns false and leaves the current color untouched.
            if (result)
            {
                ColorLight = color;
            }

            InputTransparent = false;
        }

        private async Task OnSelectDarkColor()
        {
            if (InputTransparent) return;
            InputTransparent = true;

            var (result, color) = await PopupManager.ShowColorPickerAsync(ColorDark);

            if (result)
            {
                ColorDark = color;
            }

            InputTransparent = false;
        }

        private async Task OnSave()
        {
            // The IsValid check and busy check stop saves with no changes and saves during another
            // action.
            if (!IsValid) return;
            if (InputTransparent) return;

            // Проверка на уникальность значения
            if (_eventCategoryRepository.Any(x => x.DbId != _original.DbId && x.Text == TextInput))
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.EventCategoryEditor_Error_0);
                return;
            }

            ShowAnimation();

            // Reusing the original DbId and Order keeps an edited category's identity and
            // position. A category opened without a parameter carries the empty DTO's defaults.
            var newCategory = new EventCategoryDto
            {
                DbId = _original.DbId,
                Text = TextInput,
                ColorLight = ColorLight,
                ColorDark = ColorDark,
                Order = _original.Order
            };

            // The service call runs on the thread pool so the UI thread stays free while the
            // animation shows.
            await Task.Run(() => _eventCategoryService.CreateEventCategory(newCategory));

            // Both pages are flagged with NeedRefreshDataKey so that they reload the changed
            // category when they appear again.
            NavigationHelper.Add("EventsListPage", NeedRefreshDataKey);
            NavigationHelper.Add("EventCategoriesSettingsPage", NeedRefreshDataKey);

            await Xamarin.Forms.Shell.Current.GoBack();

            HideAnimation();
        }

        #endregion
    }
}
