/*
 * Holds a color picker popup's state as three channel values and returns the picked color as a hex
 * string. Init stores the incoming hex as Original and splits it into red, green and blue. The
 * channel setters or a color tapped through SelectColorCommand then change those values. Each
 * change re-raises ResultColor, TextColor and IsModified, which are computed from the channel
 * fields on every read. Two tabs switch between a sliders segment and a colors segment, exposed as
 * two visibility flags.
 */
using BabySleepTracker.Infrastructure.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using System.Collections.ObjectModel;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Models;

namespace BabySleepTracker.Areas.Popups.Common
{
    public sealed class ColorPickerPopupViewModel : PopupViewModelBase<string>
    {
        #region Members

        private ObservableCollection<ISelectable<int>> _tabs = new ObservableCollection<ISelectable<int>>();
        private double _red;
        private double _green;
        private double _blue;

        #endregion

        #region Constructors

        public ColorPickerPopupViewModel()
        {
            // Order matters: IsFirstSegmentVisible and IsSecondSegmentVisible read Tabs[0] and
            // Tabs[1] by position.
            var items = new List<ISelectable<int>>()
            {
                new SelectableItem<int>(0, LocalizedResources.Sliders, true) {TapCommand = SelectTabCommand },
                new SelectableItem<int>(1, LocalizedResources.Colors, false) {TapCommand = SelectTabCommand },
            };

            UiListHelper.SetFirstAndLast(items);
            Tabs = new ObservableCollection<ISelectable<int>>(items);
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Calls CommandHelper.Create on every read; the constructor reads it once per tab.
        /// </summary>
        private ICommand SelectTabCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTab);

        public ICommand SelectColorCommand => CommandHelper.Create<Color>(OnSelectColor);

        private void OnSelectTab(ISelectable<int> item)
        {
            if (item is null)
            {
                return;
            }

            // The visibility flags are computed from Tabs, so they are raised only after the
            // selection has changed.
            SelectableHelper.SetSelection(item, Tabs);

            OnPropertyChanged(nameof(IsFirstSegmentVisible));
            OnPropertyChanged(nameof(IsSecondSegmentVisible));
        }

        private void OnSelectColor(Color color)
        {
            // Writes the fields directly rather than through the channel setters, so every
            // dependent property, including the channels themselves, is raised by hand below.
            _red = color.GetByteRed();
            _green = color.GetByteGreen();
            _blue = color.GetByteBlue();

            OnPropertyChanged(nameof(Red));
            OnPropertyChanged(nameof(Green));
            OnPropertyChanged(nameof(Blue));
            OnPropertyChanged(nameof(ResultColor));
            OnPropertyChanged(nameof(TextColor));
            OnPropertyChanged(nameof(IsModified));
        }

        #endregion

        #region Properties

        public ObservableCollection<ISelectable<int>> Tabs
        {
            get => _tabs;
            private set => SetProperty(ref _tabs, value);
        }

        public bool IsFirstSegmentVisible
            => Tabs[0].IsSelected;

        public bool IsSecondSegmentVisible
            => Tabs[1].IsSelected;

        public double Red
        {
            get => _red;
            set
            {
                // The derived properties below are raised even when SetProperty finds the value
                // unchanged.
                SetProperty(ref _red, value);

                OnPropertyChanged(nameof(ResultColor));
                OnPropertyChanged(nameof(TextColor));
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public double Green
        {
            get => _green;
            set
            {
                SetProperty(ref _green, value);

                OnPropertyChanged(nameof(ResultColor));
                OnPropertyChanged(nameof(TextColor));
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public double Blue
        {
            get => _blue;
            set
            {
                SetProperty(ref _blue, value);

                OnPropertyChanged(nameof(ResultColor));
                OnPropertyChanged(nameof(TextColor));
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public Color ResultColor
        {
            // The casts truncate fractional slider values, e.g. 127.9 becomes 127.
            get => Color.FromRgb((int)_red, (int)_green, (int)_blue);
        }

        public Color TextColor
        {
            get
            {
                // Chooses between the two primary text colors by whether ColorHelper.IsDark
                // reports the current color as dark.
                return ColorHelper.IsDark(ResultColor) ? Resources.Colors.PrimaryTextDark : Resources.Colors.PrimaryTextLight;
            }
        }

        public override bool IsModified
            => !string.Equals(Original, ResultColor.ToHex());

        #endregion

        #region Base overrides

        /// <summary>
        /// Returns the same string that IsModified compares against Original.
        /// </summary>
        public override string GetResult() => ResultColor.ToHex();

        #endregion

        public void Init(string hex)
        {
            // Original is set first so that the IsModified notification raised by each setter
            // below already compares against the new value.
            Original = hex;

            Color color = Color.FromHex(hex);
            // Goes through the setters so that bound controls and the derived properties are
            // notified.
            Red = color.GetByteRed();
            Green = color.GetByteGreen();
            Blue = color.GetByteBlue();
        }

    }
}
