/*
 * Shows a vertically centered popup that edits an event category and yields an EventCategoryDto;
 * its buttons use the base popup's dismiss and confirm commands, and the category goes to the
 * XAML's view model.
 */
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Infrastructure.Controls.Dialogs.BottomSheets;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using XamarinForms.Core.Controls;
using XamarinForms.Core.Controls.Buttons;
using XamarinForms.Core.Controls.Layouts;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Popups;

public partial class EventCategoryEditorPopup : PopupBaseWithResult<EventCategoryDto>
{
    public EventCategoryEditorPopup(EventCategoryDto category)
    {
        // Runs first because the controls and binding context used below come from the XAML.
        InitializeComponent();

        SetContentAppearance(ctrlContent);
        btnCancel.Command = DismissCommand;
        btnConfirm.Command = ConfirmCommand;

        ((EventCategoryEditorViewModel)BindingContext).Init(category);
    }

    /// <summary>
    /// Tells the base popup to center its content vertically.
    /// </summary>
    protected override LayoutOptions GetVerticalOptions()
    {
        return LayoutOptions.Center;
    }
}
