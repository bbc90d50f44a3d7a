/*
 * Builds the sleep export page's whole visual tree in code, binding each control by property name
 * to the view model that serves as the page's BindingContext. It adds a toolbar export action and
 * assigns the page's grdRoot and stkContent fields. A scrolling stack holds the calculation
 * choice, the date range pickers, the option switches and the two stat selections. A busy
 * indicator is overlaid in the same grid.
 */
using BabySleepTracker.Infrastructure.Pages;
using System;
using System.Data.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepExcelExport
{
    public partial class SleepExcelExportPage : PageWithBanner
    {
        private void BuildLayout()
        {
            // The toolbar item gets only its command, so tapping it runs ExportCommand, and the
            // command's CanExecute decides whether the item is enabled.
            var exportItem = new ToolbarItem();
            exportItem.SetBinding(MenuItem.CommandProperty, nameof(SleepExcelExportViewModel.ExportCommand));
            ToolbarItems.Add(exportItem);

            grdRoot = new Grid();
            // While the view model reports true, the grid and everything inside it stop receiving
            // touches.
            grdRoot.SetBinding(VisualElement.InputTransparentProperty, nameof(SleepExcelExportViewModel.InputTransparent));

            stkContent = new StackLayout();
            stkContent.SetBinding(Xamarin.Forms.Layout.PaddingProperty, nameof(SleepExcelExportViewModel.LeftRightPadding));

            // A Label has no command of its own, so a tap recognizer bound to
            // ShowCalculationTypeCommand makes the calculation text tappable.
            var calculationTap = new TapGestureRecognizer();
            calculationTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SleepExcelExportViewModel.ShowCalculationTypeCommand));
            var calculationLabel = new Label();
            calculationLabel.GestureRecognizers.Add(calculationTap);
            calculationLabel.SetBinding(Label.TextProperty, nameof(SleepExcelExportViewModel.SelectedDayCalculation));
            stkContent.Children.Add(calculationLabel);

            // DatePicker.Date binds two-way by default, so picking a date writes StartDate back to
            // the view model.
            var startPicker = new DatePicker();
            startPicker.SetBinding(DatePicker.DateProperty, nameof(SleepExcelExportViewModel.StartDate));
            startPicker.SetBinding(DatePicker.MinimumDateProperty, nameof(SleepExcelExportViewModel.MinimumDate));
            // The start picker's maximum follows EndDate and the end picker's minimum follows
            // StartDate, so the pair keeps start on or before end; with EndDate on 10 March, no
            // start after 10 March can be chosen.
            startPicker.SetBinding(DatePicker.MaximumDateProperty, nameof(SleepExcelExportViewModel.EndDate));
            stkContent.Children.Add(startPicker);

            var startSpan = new Span();
            // The "{0:d}" format renders each date in the current culture's short date pattern.
            startSpan.SetBinding(Span.TextProperty, nameof(SleepExcelExportViewModel.StartDate), stringFormat: "{0:d}");
            var endSpan = new Span();
            endSpan.SetBinding(Span.TextProperty, nameof(SleepExcelExportViewModel.EndDate), stringFormat: "{0:d}");
            var rangeText = new FormattedString();
            rangeText.Spans.Add(startSpan);
            rangeText.Spans.Add(endSpan);
            stkContent.Children.Add(new Label { FormattedText = rangeText });

            var endPicker = new DatePicker();
            endPicker.SetBinding(DatePicker.MinimumDateProperty, nameof(SleepExcelExportViewModel.StartDate));
            endPicker.SetBinding(DatePicker.MaximumDateProperty, nameof(SleepExcelExportViewModel.MaximumDate));
            endPicker.SetBinding(DatePicker.DateProperty, nameof(SleepExcelExportViewModel.EndDate));
            stkContent.Children.Add(endPicker);

            var indicatorsSwitch = new Switch();
            indicatorsSwitch.SetBinding(Switch.IsToggledProperty, nameof(SleepExcelExportViewModel.WithSleepIndicators));
            stkContent.Children.Add(indicatorsSwitch);

            var commentsSwitch = new Switch();
            commentsSwitch.SetBinding(Switch.IsToggledProperty, nameof(SleepExcelExportViewModel.WithComments));
            stkContent.Children.Add(commentsSwitch);

            var resetSleepStatsButton = new Button();
            resetSleepStatsButton.SetBinding(Button.CommandProperty, nameof(SleepExcelExportViewModel.ResetSleepStatsCommand));
            stkContent.Children.Add(resetSleepStatsButton);

            var selectSleepStatsButton = new Button();
            // Binding "." passes the binding context itself, the view model, as the command
            // parameter.
            selectSleepStatsButton.SetBinding(Button.CommandParameterProperty, ".");
            selectSleepStatsButton.SetBinding(Button.CommandProperty, nameof(SleepExcelExportViewModel.SelectSleepStatsCommand));
            stkContent.Children.Add(selectSleepStatsButton);

            // Wrapping lets the selected stats flow onto extra lines instead of overflowing one
            // row.
            var sleepStatsLayout = new FlexLayout { Wrap = FlexWrap.Wrap };
            BindableLayout.SetItemTemplate(sleepStatsLayout, CreateStatTemplate());
            // Each item of SelectedSleepStats is turned into a child through the template, and the
            // children follow the collection when it is replaced or, if it notifies changes,
            // updated.
            sleepStatsLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SleepExcelExportViewModel.SelectedSleepStats));
            stkContent.Children.Add(sleepStatsLayout);

            var resetEventStatsButton = new Button();
            resetEventStatsButton.SetBinding(Button.CommandProperty, nameof(SleepExcelExportViewModel.ResetEventStatsCommand));
            stkContent.Children.Add(resetEventStatsButton);

            var selectEventStatsButton = new Button();
            selectEventStatsButton.SetBinding(Button.CommandParameterProperty, ".");
            selectEventStatsButton.SetBinding(Button.CommandProperty, nameof(SleepExcelExportViewModel.SelectEventsStatsCommand));
            stkContent.Children.Add(selectEventStatsButton);

            var eventStatsLayout = new FlexLayout { Wrap = FlexWrap.Wrap };
            BindableLayout.SetItemTemplate(eventStatsLayout, CreateStatTemplate());
            eventStatsLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SleepExcelExportViewModel.SelectedEventStats));
            stkContent.Children.Add(eventStatsLayout);

            var busyIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // The indicator spins only while IsAnimationVisible is true. It is added after the
            // ScrollView into the same cell, so it draws on top, centred.
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(SleepExcelExportViewModel.IsAnimationVisible));

            // Wrapping the stack in a ScrollView keeps the lower controls reachable on short
            // screens.
            grdRoot.Children.Add(new ScrollView { Content = stkContent });
            grdRoot.Children.Add(busyIndicator);

            Content = grdRoot;
        }

        /// <summary>
        /// A new template is returned on each call. Each generated Label shows the bound item
        /// itself, via ".", as its text.
        /// </summary>
        private static DataTemplate CreateStatTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, ".");
                return label;
            });
        }
    }
}
