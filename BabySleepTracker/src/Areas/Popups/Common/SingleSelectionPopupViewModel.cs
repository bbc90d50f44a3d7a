/*
 * Runs a popup where the user picks at most one item from a configured list and returns that item
 * as the popup result. Init must run first. It stores the config flags, points every item's tap at
 * the selection handler and remembers the text of the item selected at the start. Each tap or
 * reset changes the items' IsSelected flags and raises IsModified, which compares the current
 * selection's text with that remembered text. Without confirmation, a tap confirms through Parent
 * at once, so Parent must be set before the first tap.
 */
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;

using Config = BabySleepTracker.Areas.Popups.Models.SingleSelectionPopupConfig;

namespace BabySleepTracker.Areas.Popups.Common
{
    public sealed class SingleSelectionPopupViewModel : PopupViewModelBase<ISelectable>
    {
        /// <summary>
        /// Stays empty when no item starts selected; HasModification also treats having no
        /// selection as empty text.
        /// </summary>
        private string _originalSelection = string.Empty;

        private bool _canBeNull;
        private bool _withConfirmation;

        private ObservableCollection<ISelectable> _items = new ObservableCollection<ISelectable>();

        public SingleSelectionPopupViewModel()
        {
        }

        private ICommand SelectItemCommand => CommandHelper.Create<ISelectable>(OnSelectItem);
        public ICommand ResetCommand => CommandHelper.Create(OnReset);

        public override ISelectable GetResult()
        {
            // Null when no item is selected.
            return Items.FirstOrDefault(x => x.IsSelected);
        }

        public void Init(Config config)
        {
            _canBeNull = config.CanBeNull;
            _withConfirmation = config.WithConfirmation;

            foreach (var item in config.Items)
            {
                item.TapCommand = SelectItemCommand;

                if (item.IsSelected)
                {
                    // If several items arrive selected, the text of the last one is kept.
                    _originalSelection = item.Text;
                }
            }

            Items = new ObservableCollection<ISelectable>(config.Items);
            
            // Not really modified, but setting this will enable/disable confirm button
            OnPropertyChanged(nameof(IsModified));
        }

        private void OnSelectItem(ISelectable item)
        {
            if (item == null)
            {
                return;
            }

            // Without CanBeNull, tapping the selected item is ignored, so a selection cannot be
            // cleared by a tap.
            if (_canBeNull == false && item.IsSelected)
            {
                return;
            }

            // Toggle item's selection state
            item.IsSelected = !item.IsSelected;

            // Remove rest of selections
            foreach (var i in Items.Where(x => x.Text != item.Text))
            {
                i.IsSelected = false;
            }

            OnPropertyChanged(nameof(IsModified));

            // If confirmation is not possible - just confirm right after selection.
            if (_withConfirmation == false)
            {
                Parent.ConfirmCommand.Execute(null);
            }
        }

        private void OnReset()
        {
            if (!_canBeNull)
            {
                return;
            }

            foreach (var i in Items)
            {
                i.IsSelected = false;
            }

            OnPropertyChanged(nameof(IsModified));
        }

        public PopupBaseWithResult<ISelectable> Parent { private get; set; }
        public ObservableCollection<ISelectable> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        private bool HasModification()
        {
            var result = false;

            // An empty list never counts as modified.
            if (Items.Any())
            {
                // Example: the original is "A" and the user taps "B", so "B" differs from "A" and
                // the popup is modified. A reset gives "" against "A", which also counts as
                // modified.
                result = string.Equals(Items.FirstOrDefault(x => x.IsSelected)?.Text ?? string.Empty, _originalSelection) == false;
            }

            return result;
        }

        public override bool IsModified => HasModification();
    }
}
