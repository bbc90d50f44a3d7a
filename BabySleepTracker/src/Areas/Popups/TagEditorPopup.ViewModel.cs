/*
 * Edits a sleep tag's header text and its type (negative, neutral or positive) in a popup. Init
 * seeds the view model from an existing tag and keeps it as the baseline. Text and the three
 * selectable type items hold the edits, and each change re-raises IsModified. GetResult builds a
 * new tag from the edited values but keeps the baseline's DbId and Order.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Resources;
using Xamarin.Core.Extensions;
using Xamarin.Core.Helpers;
using Xamarin.Core.Interfaces;
using Xamarin.Core.Models;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.Popups
{
    public partial class TagEditorPopup : PopupBaseWithResult<SleepTagDto>
    {
        public TagEditorPopup()
        {
            this.InitializeComponent();
        }
    }

    public sealed class TagEditorPopupViewModel : PopupViewModelBase<SleepTagDto>
    {
        public override SleepTagDto GetResult()
        {
            var result = new SleepTagDto
            {
                Header = this.Text,
                Type = this.SelectedTagType,
                DbId = this._originalTag.DbId,
                Order = this._originalTag.Order,
            };

            return result;
        }

        public void Init(SleepTagDto tag)
        {
            // The stored tag is the baseline that IsModified compares against and the source of
            // DbId and Order in GetResult.
            this._originalTag = tag.Clone();
            this.Text = tag.Header;

            foreach (var tagType in this.TagTypes)
            {
                tagType.IsSelected = tagType.Id == tag.Type;
            }

            // Setting Text already raises IsModified, but setting IsSelected directly does not, so
            // it is raised here to cover a type-only difference.
            OnPropertyChanged(nameof(IsModified));
        }
        
        private SleepTagDto _originalTag = new SleepTagDto();

        private string _text;

        public ObservableCollection<SelectableItem<SleepTagTypeEnum>> TagTypes { get; } = new ObservableCollection<SelectableItem<SleepTagTypeEnum>>();

        public TagEditorPopupViewModel()
        {
            this.TagTypes.Add(new SelectableItem<SleepTagTypeEnum>(SleepTagTypeEnum.Negative, LocalizedResources.TagType_Negative));
            // Neutral starts selected, matching the fallback used by SelectedTagType.
            this.TagTypes.Add(new SelectableItem<SleepTagTypeEnum>(SleepTagTypeEnum.Neutral, LocalizedResources.TagType_Neutral, selected: true));
            this.TagTypes.Add(new SelectableItem<SleepTagTypeEnum>(SleepTagTypeEnum.Positive, LocalizedResources.TagType_Positive));

            foreach (var tagType in this.TagTypes)
            {
                tagType.TapCommand = this.SelectTagTypeCommand;
            }
        }

        /// <summary>
        /// Expression-bodied, so each access creates a new command, and every item in the
        /// constructor loop gets its own instance.
        /// </summary>
        private ICommand SelectTagTypeCommand => CommandHelper.Create<ISelectable<SleepTagTypeEnum>>(this.OnSelectTagType);

        private void OnSelectTagType(ISelectable<SleepTagTypeEnum> item)
        {
            if (item == null)
            {
                return;
            }

            item.SetSelection(this.TagTypes);

            OnPropertyChanged(nameof(IsModified));
        }

        public string Text
        {
            get => this._text;
            set
            {
                SetProperty(ref this._text, value);
                OnPropertyChanged(nameof(IsModified));
            }
        }

        /// <summary>
        /// Falls back to Neutral when no item is selected.
        /// </summary>
        public SleepTagTypeEnum SelectedTagType => this.TagTypes.FirstOrDefault(x => x.IsSelected)?.Id ?? SleepTagTypeEnum.Neutral;

        /// <summary>
        /// Empty text is never modified. The header compare ignores case, so renaming "Nap" to
        /// "nap" with the same type counts as unchanged.
        /// </summary>
        public override bool IsModified => !string.IsNullOrEmpty(this.Text) && (!string.Equals(this._originalTag.Header, this.Text, StringComparison.OrdinalIgnoreCase) || this._originalTag.Type != this.SelectedTagType);
    }
}
