/*
 * Popup for editing a sleep tag, typed to yield a SleepTagDto; its buttons use the base class's
 * dismiss and confirm commands, and the tag goes to the view model.
 */
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.Controls.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups
{
    [XamlFilePath("Areas/Popups/TagEditorPopup.xaml")]
    public partial class TagEditorPopup : PopupBaseWithResult<SleepTagDto>
    {
        public TagEditorPopup(SleepTagDto tag) : base()
        {
            // Must run first, since the following lines use the XAML-defined controls.
            InitializeComponent();

            SetContentAppearance(ctrlContent);
            btnCancel.Command = DismissCommand;
            btnConfirm.Command = ConfirmCommand;

            ((TagEditorPopupViewModel)BindingContext).Init(tag);
        }

        /// <summary>
        /// Centers the popup vertically.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;
    }
}
