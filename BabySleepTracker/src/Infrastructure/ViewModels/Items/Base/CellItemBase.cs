/*
 * Base of every list row. It keeps the row's place in its list (index, first, last) and the tap
 * command, and turns the row's side, top and bottom insets into the LeftRightPadding the cell
 * templates bind to. Rows override the insets they need.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using CommunityToolkit.Mvvm.ComponentModel;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.ViewModels.Items.Base;

public abstract class CellItemBase : ObservableObject, IUiListItem
{
    private int _index;
    private bool _isFirst;
    private bool _isLast;

    public ICommand TapCommand { get; set; }

    public int Index
    {
        get => _index;
        set => SetProperty(ref _index, value);
    }

    /// <summary>
    /// Top and Bottom may depend on the row's place, so the padding is raised again on a change.
    /// </summary>
    public bool IsFirst
    {
        get => _isFirst;
        set
        {
            if (SetProperty(ref _isFirst, value))
                OnPropertyChanged(nameof(LeftRightPadding));
        }
    }

    public bool IsLast
    {
        get => _isLast;
        set
        {
            if (SetProperty(ref _isLast, value))
                OnPropertyChanged(nameof(LeftRightPadding));
        }
    }

    public Thickness LeftRightPadding => new Thickness(LeftRight, Top, LeftRight, Bottom);

    /// <summary>
    /// 16 on phones, 32 on tablets in portrait, 48 in landscape, as the page insets.
    /// </summary>
    protected virtual int LeftRight => DeviceHelper.IsPhone ? 16 : DeviceHelper.IsPortrait ? 32 : 48;

    protected virtual int Top => 0;

    protected virtual int Bottom => 0;
}
