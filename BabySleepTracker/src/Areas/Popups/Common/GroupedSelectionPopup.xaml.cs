/*
 * Shows a centered popup with a caller-supplied title and grouped selectable items, whose cancel
 * and confirm buttons run the base class's dismiss and confirm commands; its result type is
 * SelectableReadonlyCollection.
 */
using System.Collections.Generic;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using Xamarin.Core.Interfaces;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Popups.Common;

public partial class GroupedSelectionPopup: PopupBaseWithResult<SelectableReadonlyCollection>
{
    public GroupedSelectionPopup(
        IReadOnlyCollection<ISelectableGroup> itemsToSelection, 
        string pageText)
    {
        // Must run first, since it creates the named controls used below.
        InitializeComponent();
        SetContentAppearance(ctrlContent);

        ctrlTitle.Text = pageText;
        btnCancel.Command = DismissCommand;
        btnConfirm.Command = ConfirmCommand;
        ((GroupedSelectionPopupViewModel) BindingContext).InitData(itemsToSelection);

    }

    protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;
}
