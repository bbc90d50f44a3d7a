/*
 * Drives the page that creates a new child or edits an existing one, from the child passed in
 * navigation through to saving it in the children repository. OnAppearingAsync loads that child
 * into the bindable properties and keeps a separate clone as the baseline that IsValid compares
 * against and that supplies the ids for saving. The two color commands open a picker and update
 * one color each. OnSave writes to the repository on a background task, then flags the children
 * list for refresh, notifies listeners and navigates back. InputTransparent serves as a shared
 * busy flag so that only one command runs at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Children.ChildEditor
{
    public sealed class ChildEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Baseline of the child as it was when the page opened; edits go to the separate
        /// properties, and this keeps the id, sync id and selection state for saving.
        /// </summary>
        private ChildDto                     _originalItem      = new ChildDto();
        private string                       _pageTitle;
        private string                       _name;
        private DateTime                     _birthday          = NodaTimeHelper.Today;
        private string                       _colorLight;
        private string                       _colorDark;
        private readonly IChildrenRepository _childrenRepository = DependencyContainer.Current.Resolve<IChildrenRepository>();

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // When no child is passed, an empty ChildDto with DbId 0 is used, which makes the page
            // show the new-child title and makes OnSave take the add path.
            var childVm = ParseNavParameters<ChildDto>(navParameters, ChildEditorPage.ChildForEditKey) ?? new ChildDto();
            _originalItem = childVm.Clone();

            Name        = childVm.Name;
            Birthday    = childVm.Birthday;
            PageTitle   = childVm.DbId == 0 ? LocalizedResources.ChildEditor_NewChildTitle : LocalizedResources.ChildEditor_EditChildTitle;
            ColorLight  = childVm.ColorLight;
            ColorDark  = childVm.ColorDark;

            return base.OnAppearingAsync(navParameters);
        }

        #region Public properties

        /// <summary>
        /// Expression-bodied, so each read of these properties builds a new command through
        /// CommandHelper.Create.
        /// </summary>
        public ICommand SaveCommand => CommandHelper.Create(OnSave);
        public ICommand SelectLightColorCommand => CommandHelper.Create(OnSelectColor);
        public ICommand SelectDarkColorCommand => CommandHelper.Create(OnSelectDarkColor);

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
                // IsValid depends on every editable field, so each setter raises a change
                // notification for it as well.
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
        /// True only for a non-blank name plus at least one change from the baseline. The name
        /// comparison ignores case, so with an original name of "Anna" and all other fields
        /// unchanged, typing "anna" leaves IsValid false.
        /// </summary>
        public bool IsValid => (!string.IsNullOrWhiteSpace(Name) &&
                                (!String.Equals(Name, _originalItem.Name, StringComparison.OrdinalIgnoreCase) ||
                                 !Birthday.Equals(_originalItem.Birthday) ||
                                 !String.Equals(ColorLight, _originalItem.ColorLight) ||
                                 !String.Equals(ColorDark, _originalItem.ColorDark)));

        #endregion

        #region Commands

        private async Task OnSelectColor()
        {
            // Another command is still in progress, so this call is ignored instead of opening a
            // second picker.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var (ok, color) = await PopupManager.ShowColorPickerAsync(ColorLight, Name);

            // When the picker is cancelled, the current color is kept.
            if (ok)
            {
                ColorLight = color;
            }

            InputTransparent = false;
        }

        private async Task OnSelectDarkColor()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var (ok, color) = await PopupManager.ShowColorPickerAsync(ColorDark, Name);

            if (ok)
            {
                ColorDark = color;
            }

            InputTransparent = false;
        }

        private async Task OnSave()
        {
            if (InputTransparent)
            {
                return;
            }

            // Only a null or empty name is rejected here; the busy animation has not started yet,
            // so returning needs no cleanup.
            if (String.IsNullOrEmpty(Name))
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.ChildEditor_Validation_Error1);

                return;
            }

            ShowAnimation();

            try
            {
                // Carrying DbId, SyncId and IsSelected over from the baseline makes an edit target
                // the same stored child and leaves its selection as it was.
                var newChild = new ChildDto
                {
                    DbId        = _originalItem.DbId,
                    SyncId      = _originalItem.SyncId,
                    Name        = Name,
                    Birthday    = Birthday,
                    IsSelected  = _originalItem.IsSelected,
                    ColorLight = ColorLight,
                    ColorDark = ColorDark
                };

                // The repository calls run off the UI thread; the static cache is cleared before
                // writing and again afterwards.
                await Task.Run(() =>
                {
                    ChildrenRepository.Cache = null;

                    // A DbId of 0 marks a child not yet stored; it is added and made the selected
                    // child.
                    if (_originalItem.DbId == 0)
                    {
                        _childrenRepository.AddAndSetSelected(newChild);
                    }
                    else
                    {
                        _childrenRepository.AddOrUpdate(newChild, true);
                    }
                });

                // Marks the children list page so that it reloads its data when shown again.
                NavigationHelper.Add("ChildrenListPage", NeedRefreshDataKey);
                ChildrenRepository.Cache = null; //will be updated in VM of this list
                // Tells the sleep widget and the child-selection listeners that child data has
                // changed.
                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
                EventAggregator.SendMessage(new ChildSelectionFromListMessage());

                await Shell.Current.GoBack();
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);

                await PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);
            }

            // Reached after both success and a logged failure, so the animation always stops once
            // it has been started.
            HideAnimation();
        }

        #endregion
    }
}
