/*
 * Edits a color as three channel values and returns it as a hex string. Init stores the starting
 * hex and splits it into Red, Green and Blue. Each channel setter also raises ResultColor,
 * TextColor and IsModified, so the preview and modified flag follow the sliders. Two tabs share
 * one selection command, and picking a swatch sets all three channels at once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Popups.Common;

public sealed class ColorPickerPopupViewModel : PopupViewModelBase<string>
{
    public override string GetResult() => ResultColor.ToHex();

    public void Init(string hex)
    {
        // Kept only so IsModified can compare the current color against it.
        Original = hex;

        var clr = Color.FromHex(hex);

        Red = clr.GetByteRed();
        Green = clr.GetByteGreen();
        Blue = clr.GetByteBlue();
    }

    public ColorPickerPopupViewModel()
    {
        var items = new List<ISelectable<int>>
        {
            new SelectableItem<int>(0, LocalizedResources.Sliders, true) { TapCommand = SelectTabCommand },
            new SelectableItem<int>(1, LocalizedResources.Colors) { TapCommand = SelectTabCommand }
        };

        items.SetFirstAndLast();

        Tabs = new(items);
    }

    /// <summary>
    /// Expression-bodied, so each read builds a new command; the constructor reads it once per tab
    /// item.
    /// </summary>
    private ICommand SelectTabCommand => CommandHelper.Create<ISelectable<int>>(OnSelectTab);

    private ObservableCollection<ISelectable<int>> _tabs = new();
    public ObservableCollection<ISelectable<int>> Tabs
    {
        get => _tabs;
        private set => SetProperty(ref _tabs, value, nameof(Tabs));
    }

    /// <summary>
    /// Relies on the constructor creating exactly two tabs, with index 0 (sliders) selected at
    /// start.
    /// </summary>
    public bool IsFirstSegmentVisible => Tabs[0].IsSelected;
    public bool IsSecondSegmentVisible => Tabs[1].IsSelected;

    private double _red;
    public double Red
    {
        get => _red;
        set
        {
            SetProperty(ref _red, value);

            OnPropertyChanged(nameof(ResultColor));
            OnPropertyChanged(nameof(TextColor));
            OnPropertyChanged(nameof(IsModified));
        }
    }

    private double _green;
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

    private double _blue;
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

    /// <summary>
    /// Channels are doubles (slider values), and the int casts truncate, so 127.9 becomes 127.
    /// </summary>
    public Color ResultColor => Color.FromRgb((int)Red, (int)Green, (int)Blue);
    public Color TextColor => ColorHelper.IsDark(ResultColor) ?
       Colors.PrimaryTextDark : Colors.PrimaryTextLight;

    /// <summary>
    /// Compares the stored string to the ToHex output exactly, so the format of the hex passed to
    /// Init matters.
    /// </summary>
    public override bool IsModified => !string.Equals(Original, ResultColor.ToHex());

    private void OnSelectTab(ISelectable<int> item)
    {
        if (item is null)
            return;

        // The visibility properties have no backing fields, so they are raised by hand after the
        // selection changes.
        item.SetSelection(Tabs);

        OnPropertyChanged(nameof(IsFirstSegmentVisible));
        OnPropertyChanged(nameof(IsSecondSegmentVisible));
    }

    public ICommand SelectColorCommand => CommandHelper.Create<Color>(OnSelectColor);

    private void OnSelectColor(Color color)
    {
        // Writes the backing fields directly so the three setters don't each raise the derived
        // notifications; everything is raised once below.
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
}
