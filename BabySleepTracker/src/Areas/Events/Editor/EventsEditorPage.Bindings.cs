/*
 * Builds the event editor's layout in code and binds every control to properties and commands of
 * an EventsEditorViewModel, so the page holds no editing state of its own. The start and the end
 * are each shown by two views, a SelectedTimeView and an EventArrivalView, bound to the same
 * view-model properties, so both views of a pair read one shared value. Taps, the checkmark and
 * the bottom button only invoke view-model commands. The binding paths resolve only once the
 * page's BindingContext is set to that view model, and nothing here sets it.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Events.Editor
{
    public partial class EventsEditorPage : PageWithBanner
    {
        public EventsEditorPage()
        {
            // This must run before any binding below, because grdRoot and btnAction are created by
            // it and would still be null beforehand.
            InitializeComponent();

            // The page title follows the view model, so it can differ between adding and editing
            // without any code on the page.
            this.SetBinding(TitleProperty, nameof(EventsEditorViewModel.PageTitle));

            grdRoot.SetBinding(Layout.PaddingProperty, nameof(EventsEditorViewModel.LeftRightPadding));

            // Time and SingleTime are both bound to StartTime, and Date and SingleDate are both
            // bound to StartDate, so either form of the view shows the same value.
            var selectedTimeView = new SelectedTimeView();
            selectedTimeView.SetBinding(SelectedTimeView.WithTimeZonesProperty, nameof(EventsEditorViewModel.WithTimeZones));
            selectedTimeView.SetBinding(SelectedTimeView.TimeProperty, nameof(EventsEditorViewModel.StartTime));
            selectedTimeView.SetBinding(SelectedTimeView.SingleTimeProperty, nameof(EventsEditorViewModel.StartTime));
            selectedTimeView.SetBinding(SelectedTimeView.DateProperty, nameof(EventsEditorViewModel.StartDate));
            // Only the start views get a lower date limit; the end views below bind a maximum but
            // no MinimumDate.
            selectedTimeView.SetBinding(SelectedTimeView.MinimumDateProperty, nameof(EventsEditorViewModel.MinimumDate));
            selectedTimeView.SetBinding(SelectedTimeView.MaximumDateProperty, nameof(EventsEditorViewModel.MaximumStartDate));
            selectedTimeView.SetBinding(SelectedTimeView.SingleDateProperty, nameof(EventsEditorViewModel.StartDate));

            var arrivalOrFallingAsleepView = new EventArrivalView();
            arrivalOrFallingAsleepView.SetBinding(EventArrivalView.WithTimeZonesProperty, nameof(EventsEditorViewModel.WithTimeZones));
            arrivalOrFallingAsleepView.SetBinding(EventArrivalView.EventTimeProperty, nameof(EventsEditorViewModel.StartTime));
            arrivalOrFallingAsleepView.SetBinding(EventArrivalView.SingleTimeProperty, nameof(EventsEditorViewModel.StartTime));
            arrivalOrFallingAsleepView.SetBinding(EventArrivalView.EventDateProperty, nameof(EventsEditorViewModel.StartDate));
            arrivalOrFallingAsleepView.SetBinding(EventArrivalView.MinimumDateProperty, nameof(EventsEditorViewModel.MinimumDate));
            arrivalOrFallingAsleepView.SetBinding(EventArrivalView.MaximumDateProperty, nameof(EventsEditorViewModel.MaximumStartDate));
            arrivalOrFallingAsleepView.SetBinding(EventArrivalView.SingleDateProperty, nameof(EventsEditorViewModel.StartDate));
            // The day-offset value and the popup command are bound per view, so the start view
            // opens ShowStartOffsetPopupCommand and shows StartOffset, separate from the end's
            // offset.
            arrivalOrFallingAsleepView.SetBinding(EventArrivalView.ShowTimeZoneOffsetPopupCommandProperty, nameof(EventsEditorViewModel.ShowStartOffsetPopupCommand));
            arrivalOrFallingAsleepView.SetBinding(EventArrivalView.TimeZoneOffsetDayDifferenceProperty, nameof(EventsEditorViewModel.StartOffset));

            var resetEndTimeGestureRecognizer = new TapGestureRecognizer();
            resetEndTimeGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(EventsEditorViewModel.ResetEndTimeCommand));
            // The path "." binds the parameter to the BindingContext itself, so
            // ResetEndTimeCommand receives the view model rather than a field value.
            resetEndTimeGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

            var selectedEndTimeView = new SelectedTimeView();
            selectedEndTimeView.SetBinding(SelectedTimeView.WithTimeZonesProperty, nameof(EventsEditorViewModel.WithTimeZones));
            selectedEndTimeView.SetBinding(SelectedTimeView.TimeProperty, nameof(EventsEditorViewModel.EndTime));
            // Unlike the start views, the end views also get a DefaultTime from DefaultEndTime.
            selectedEndTimeView.SetBinding(SelectedTimeView.DefaultTimeProperty, nameof(EventsEditorViewModel.DefaultEndTime));
            selectedEndTimeView.SetBinding(SelectedTimeView.SingleTimeProperty, nameof(EventsEditorViewModel.EndTime));
            selectedEndTimeView.SetBinding(SelectedTimeView.DateProperty, nameof(EventsEditorViewModel.EndDate));
            selectedEndTimeView.SetBinding(SelectedTimeView.MaximumDateProperty, nameof(EventsEditorViewModel.MaximumEndDate));
            selectedEndTimeView.SetBinding(SelectedTimeView.SingleDateProperty, nameof(EventsEditorViewModel.EndDate));

            var stopJustAsleepView = new EventArrivalView();
            stopJustAsleepView.SetBinding(EventArrivalView.WithTimeZonesProperty, nameof(EventsEditorViewModel.WithTimeZones));
            stopJustAsleepView.SetBinding(EventArrivalView.EventTimeProperty, nameof(EventsEditorViewModel.EndTime));
            // This view mirrors the start EventArrivalView but reads EndTime, EndDate and
            // MaximumEndDate, and uses the end's own offset command and value.
            stopJustAsleepView.SetBinding(EventArrivalView.DefaultTimeProperty, nameof(EventsEditorViewModel.DefaultEndTime));
            stopJustAsleepView.SetBinding(EventArrivalView.SingleTimeProperty, nameof(EventsEditorViewModel.EndTime));
            stopJustAsleepView.SetBinding(EventArrivalView.EventDateProperty, nameof(EventsEditorViewModel.EndDate));
            stopJustAsleepView.SetBinding(EventArrivalView.MaximumDateProperty, nameof(EventsEditorViewModel.MaximumEndDate));
            stopJustAsleepView.SetBinding(EventArrivalView.SingleDateProperty, nameof(EventsEditorViewModel.EndDate));
            stopJustAsleepView.SetBinding(EventArrivalView.ShowTimeZoneOffsetPopupCommandProperty, nameof(EventsEditorViewModel.ShowEndOffsetPopupCommand));
            stopJustAsleepView.SetBinding(EventArrivalView.TimeZoneOffsetDayDifferenceProperty, nameof(EventsEditorViewModel.EndOffset));

            // Both end views sit in one StackLayout, so a single tap recognizer covers the whole
            // end-time area and fires the reset command.
            var endTimeLayout = new StackLayout
            {
                GestureRecognizers = { resetEndTimeGestureRecognizer },
                Children = { selectedEndTimeView, stopJustAsleepView },
            };

            var answerLastEventOnExit = new CheckmarkView();
            // No CommandParameter is bound here, so SetEndTimeToNowCommand runs with a null
            // parameter.
            answerLastEventOnExit.SetBinding(CheckmarkView.CommandProperty, nameof(EventsEditorViewModel.SetEndTimeToNowCommand));

            var typeGestureRecognizer = new TapGestureRecognizer();
            // The event type is not picked on this page; the tap only runs SelectEventTypeCommand,
            // and the label shows whatever SelectedEventTypeString becomes.
            typeGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(EventsEditorViewModel.SelectEventTypeCommand));
            var typeTerminologyLabel = new Label();
            typeTerminologyLabel.SetBinding(Label.TextProperty, nameof(EventsEditorViewModel.SelectedEventTypeString));
            var typeLayout = new StackLayout
            {
                GestureRecognizers = { typeGestureRecognizer },
                Children = { typeTerminologyLabel },
            };

            var commentGestureRecognizer = new TapGestureRecognizer();
            commentGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(EventsEditorViewModel.ResetCommentCommand));
            // As with the end time, "." passes the view model itself to ResetCommentCommand, so
            // tapping the comment text runs that command.
            commentGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            var commentLabel = new Label();
            commentLabel.SetBinding(Label.TextProperty, nameof(EventsEditorViewModel.Comment));
            var commentLayout = new StackLayout
            {
                GestureRecognizers = { commentGestureRecognizer },
                Children = { commentLabel },
            };

            // The order of these children sets their order on screen, and the ScrollView lets the
            // whole form scroll when it is taller than the page.
            grdRoot.Children.Add(new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        selectedTimeView,
                        arrivalOrFallingAsleepView,
                        endTimeLayout,
                        answerLastEventOnExit,
                        typeLayout,
                        commentLayout,
                    },
                },
            });

            // Binding the same LeftRightPadding as grdRoot keeps the bottom button's side insets
            // aligned with the form above it.
            btnAction.SetBinding(Layout.PaddingProperty, nameof(EventsEditorViewModel.LeftRightPadding));
            // Saving goes only through SaveCommand; the page adds no checks of its own before the
            // command runs.
            btnAction.SetBinding(BottomButtonControl.CommandProperty, nameof(EventsEditorViewModel.SaveCommand));
        }
    }
}
