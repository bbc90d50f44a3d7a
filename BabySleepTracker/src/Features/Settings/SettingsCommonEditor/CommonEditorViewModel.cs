/*
 * Drives the editor page for one item. On first appearance, or when a refresh key is passed, it
 * reads the title, the item, the list of all items and a save callback from the navigation
 * parameters, and it keeps a snapshot of the item for comparison. The name and colour properties
 * each re-raise IsValid, which enables saving only for a non-blank name that differs from the
 * snapshot in some way. InputTransparent serves as a busy flag, so a colour picker and a save
 * cannot run at the same time. Saving rejects a name already used by another item, passes the
 * edited copy to the callback and then navigates back.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.SettingsCommonEditor
{
    public sealed class CommonEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Snapshot that IsValid compares against and that supplies the identity and order of the
        /// saved copy.
        /// </summary>
        private CommonEditorDto _originalItem = new();

        /// <summary>
        /// Used only by the duplicate-name check in OnSave.
        /// </summary>
        private readonly List<CommonEditorDto> _allItems = [];

        private string _pageTitle;

        /// <summary>
        /// A single space counts as blank, so IsValid stays false until OnAppearingAsync loads the
        /// real name.
        /// </summary>
        private string _textInput = " ";

        private string _colorLight;

        private string _colorDark;

        private Func<CommonEditorDto, Task> _callback;

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // On later appearances without the refresh key, nothing is reloaded and only IsValid
            // is re-raised.
            if (!this.IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                this.IsInitCompleted = true;
                this.ShowAnimation();

                this.PageTitle = ParseNavParameters(navParameters, CommonEditorPage.PageTitleKey, string.Empty);

                var item = ParseNavParameters(navParameters, CommonEditorPage.InnerItemKey, new CommonEditorDto());
                this._originalItem = item.Clone();
                // The backing fields are set directly, each with its own change notice, so the
                // setters do not raise IsValid; it is raised once after the block.
                this._textInput = item.Text;
                this.OnPropertyChanged(nameof(this.TextInput));
                this._colorLight = item.ColorLight;
                this.OnPropertyChanged(nameof(this.ColorLight));
                this._colorDark = item.ColorDark;
                this.OnPropertyChanged(nameof(this.ColorDark));

                var allItems = ParseNavParameters<IReadOnlyList<CommonEditorDto>>(navParameters, CommonEditorPage.ItemsKey, null);
                this._allItems.Clear();
                // Without a list, _allItems stays empty and the duplicate check always passes.
                if (allItems != null)
                {
                    this._allItems.AddRange(allItems);
                }

                // May be null; a save then only navigates back.
                this._callback = ParseNavParameters<Func<CommonEditorDto, Task>>(navParameters, CommonEditorPage.CallbackKey, null);

                this.HideAnimation();
            }

            this.OnPropertyChanged(nameof(this.IsValid));

            return base.OnAppearingAsync(navParameters);
        }

        #region Commands

        public ICommand SaveCommand => CommandHelper.Create(this.OnSave);

        public ICommand SelectLightColorCommand => CommandHelper.Create(this.OnSelectLightColor);

        public ICommand SelectDarkColorCommand => CommandHelper.Create(this.OnSelectDarkColor);

        private async Task OnSave()
        {
            if (!this.IsValid)
            {
                return;
            }

            // True while a colour picker is open, so a save started during that time is ignored.
            if (this.InputTransparent)
            {
                return;
            }

            // The item being edited is excluded by DbId. For example, if another item is named
            // "Crib", typing "crib" is rejected. Changing only the colours of "Crib" itself
            // passes, because its own entry is skipped.
            var isContain = this._allItems.Any(x => x.DbId != this._originalItem.DbId && string.Equals(x.Text, this.TextInput, StringComparison.OrdinalIgnoreCase));
            if (isContain)
            {
                ToastHelper.ShowWarning(LocalizedResources.CommonEditor_SameName_Error);
                return;
            }

            this.ShowAnimation();

            var item = new CommonEditorDto()
            {
                DbId = this._originalItem.DbId,
                SyncId = this._originalItem.SyncId,
                Text = this.TextInput,
                ColorLight = this.ColorLight,
                ColorDark = this.ColorDark,
                Order = this._originalItem.Order,
            };

            // The callback is awaited before GoBack, so the caller handles the new values before
            // the page closes.
            if (this._callback is not null)
            {
                await this._callback(item);
            }

            await Shell.Current.GoBack();

            this.HideAnimation();
        }

        private async Task OnSelectLightColor()
        {
            if (this.InputTransparent)
            {
                return;
            }

            // Blocks a second picker and any save until this one returns.
            this.InputTransparent = true;

            var (res, color) = await PopupManager.ShowColorPickerAsync(this.ColorLight, this.TextInput);
            // The colour is replaced only when the picker reports success; otherwise the old value
            // stays.
            if (res)
            {
                this.ColorLight = color;
            }

            this.InputTransparent = false;
        }

        private async Task OnSelectDarkColor()
        {
            if (this.InputTransparent)
            {
                return;
            }

            this.InputTransparent = true;

            var (res, color) = await PopupManager.ShowColorPickerAsync(this.ColorDark, this.TextInput);
            if (res)
            {
                this.ColorDark = color;
            }

            this.InputTransparent = false;
        }

        #endregion

        #region Binding props

        public string PageTitle
        {
            get => this._pageTitle;

            private set => SetProperty(ref this._pageTitle, value);
        }

        /// <summary>
        /// Has a public setter for two-way binding; each change re-evaluates whether saving is
        /// allowed.
        /// </summary>
        public string TextInput
        {
            get => this._textInput;

            set
            {
                SetProperty(ref this._textInput, value);
                this.OnPropertyChanged(nameof(this.IsValid));
            }
        }

        public string ColorLight
        {
            get => this._colorLight;

            private set
            {
                SetProperty(ref this._colorLight, value);
                this.OnPropertyChanged(nameof(this.IsValid));
            }
        }

        public string ColorDark
        {
            get => this._colorDark;

            private set
            {
                SetProperty(ref this._colorDark, value);
                this.OnPropertyChanged(nameof(this.IsValid));
            }
        }

        /// <summary>
        /// The name is compared without regard to case and the colours by exact match. For example,
        /// with original "Crib" and unchanged colours, "crib" gives false and "Cot" gives true.
        /// </summary>
        public bool IsValid => !string.IsNullOrWhiteSpace(this.TextInput)
                                && (!string.Equals(this.TextInput, this._originalItem.Text, StringComparison.OrdinalIgnoreCase)
                                || !string.Equals(this.ColorLight, this._originalItem.ColorLight)
                                || !string.Equals(this.ColorDark, this._originalItem.ColorDark));

        #endregion
    }
}
