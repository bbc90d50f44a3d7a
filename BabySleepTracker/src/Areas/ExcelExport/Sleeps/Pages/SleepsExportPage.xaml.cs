/*
 * Builds the sleep export form in code and binds it to a new SleepsExportViewModel. The start and
 * end pickers bind to each other's dates as limits, so the start cannot pass the end. Statistics
 * sections show only when the export-stats feature is on, and as a list on phones or a wrap layout
 * on tablets.
 */
using BabySleepTracker.Areas.ExcelExport.Sleeps.ViewModels;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Infrastructure.Controls.Cells;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;

using Xamarin.Forms;
using XamarinForms.Core.Controls;
using XamarinForms.Core.Controls.Buttons;
using XamarinForms.Core.Controls.Layouts;
using XamarinForms.Core.Controls.Pickers;
using XamarinForms.Core.Controls.Renderers;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.ExcelExport.Sleeps.Pages
{
    public partial class SleepsExportPage : PageWithBanner
    {
        /// <summary>
        /// The loading widget is added last and shares row 0 with the scroll view, so it draws over
        /// the form.
        /// </summary>
        void InitializeComponent()
        {
            grdRoot = new Grid();
            btnAction = new BottomButtonControl();

            Title = LocalizedResources.ExcelReport_Title;
            BindingContext = new SleepsExportViewModel();

            grdRoot.RowSpacing = 0;
            grdRoot.RowDefinitions.Add(new RowDefinition());
            grdRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var content = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 16)
            };
            content.SetBinding(View.MarginProperty, new Binding("LeftRightPadding"));

            var intervalLabel = new Label
            {
                Style = (Style)FindResource("PrimaryLabelStyle"),
                Text = LocalizedResources.Interval,
                Margin = new Thickness(0, 0, 0, 6)
            };
            content.Children.Add(intervalLabel);

            var intervalGrid = new Grid { ColumnSpacing = 8 };
            intervalGrid.ColumnDefinitions.Add(new ColumnDefinition());
            intervalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            intervalGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var startBorder = new Border();
            Grid.SetColumn(startBorder, 0);
            ((CustomFrame)startBorder).CornerRadius = (CornerRadius)FindResource("ContentFrameCorners");
            var startDatePicker = new DatePickerControl();
            ((Layout)startDatePicker).Padding = (Thickness)FindResource("InputLayoutPadding");
            startDatePicker.SetBinding(DatePickerControl.SelectedDateProperty, new Binding("StartDate", BindingMode.TwoWay));
            startDatePicker.SetBinding(DatePickerControl.MinimumDateProperty, new Binding("MinimumDate"));
            startDatePicker.SetBinding(DatePickerControl.MaximumDateProperty, new Binding("EndDate"));
            var startDateLabel = new Label();
            startDateLabel.SetBinding(Label.FormattedTextProperty, new Binding("StartDate",
                converter: (IValueConverter)FindResource("DateFormattedConverter"),
                converterParameter: "dd MMMM"));
            startDateLabel.Style = (Style)FindResource("DateTimeLabelStyle");
            startDatePicker.SetValue(PickerBase.ContentViewProperty, startDateLabel);
            startBorder.SetValue(ContentView.ContentProperty, startDatePicker);
            intervalGrid.Children.Add(startBorder);

            var separator = new BoxView
            {
                HeightRequest = 4,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(separator, 1);
            separator.SetAppThemeColor(BoxView.ColorProperty,
                (Color)FindResource("InputLight"),
                (Color)FindResource("InputDark"));
            separator.WidthRequest = 20;
            intervalGrid.Children.Add(separator);

            var endBorder = new Border();
            Grid.SetColumn(endBorder, 2);
            ((CustomFrame)endBorder).CornerRadius = (CornerRadius)FindResource("ContentFrameCorners");
            var endDatePicker = new DatePickerControl();
            ((Layout)endDatePicker).Padding = (Thickness)FindResource("InputLayoutPadding");
            endDatePicker.SetBinding(DatePickerControl.SelectedDateProperty, new Binding("EndDate", BindingMode.TwoWay));
            endDatePicker.SetBinding(DatePickerControl.MinimumDateProperty, new Binding("StartDate"));
            endDatePicker.SetBinding(DatePickerControl.MaximumDateProperty, new Binding("MaximumDate"));
            var endDateLabel = new Label();
            endDateLabel.SetBinding(Label.FormattedTextProperty, new Binding("EndDate",
                converter: (IValueConverter)FindResource("DateFormattedConverter"),
                converterParameter: "dd MMMM"));
            endDateLabel.Style = (Style)FindResource("DateTimeLabelStyle");
            endDatePicker.SetValue(PickerBase.ContentViewProperty, endDateLabel);
            endBorder.SetValue(ContentView.ContentProperty, endDatePicker);
            intervalGrid.Children.Add(endBorder);

            content.Children.Add(intervalGrid);

            var optionsBorder = new Border { Margin = new Thickness(0, 24, 0, 0) };
            ((CustomFrame)optionsBorder).CornerRadius = (CornerRadius)FindResource("ContentFrameCorners");
            var optionsLayout = new StackLayout();
            optionsLayout.Spacing = new OnIdiom<double> { Phone = 1, Tablet = 2 };

            var indicatorsCheckbox = new SettingsCheckboxControl();
            indicatorsCheckbox.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(0));
            indicatorsCheckbox.SetValue(VisualElement.IsVisibleProperty, AppFeatureHelper.WithExportStats);
            indicatorsCheckbox.SetBinding(SettingsCheckboxControl.IsCheckedProperty, new Binding("WithSleepIndicators"));
            indicatorsCheckbox.SetValue(SettingsCheckboxControl.TextProperty, LocalizedResources.Settings_ShowIndicators);
            optionsLayout.Children.Add(indicatorsCheckbox);

            var commentsCheckbox = new SettingsCheckboxControl();
            commentsCheckbox.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(0));
            commentsCheckbox.SetBinding(SettingsCheckboxControl.IsCheckedProperty, new Binding("WithComments"));
            commentsCheckbox.SetValue(SettingsCheckboxControl.TextProperty, LocalizedResources.Comments);
            optionsLayout.Children.Add(commentsCheckbox);

            optionsBorder.SetValue(ContentView.ContentProperty, optionsLayout);
            content.Children.Add(optionsBorder);

            var sleepStatsHeader = new Grid
            {
                Margin = new Thickness(0, 24, 0, 6),
                IsVisible = AppFeatureHelper.WithExportStats
            };
            sleepStatsHeader.ColumnDefinitions.Add(new ColumnDefinition());
            sleepStatsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var sleepStatsLabel = new Label
            {
                Style = (Style)FindResource("PrimaryLabelStyle"),
                VerticalOptions = LayoutOptions.End
            };
            var sleepStatsText = new FormattedString();
            sleepStatsText.Spans.Add(new Span { Text = LocalizedResources.Stats });
            sleepStatsText.Spans.Add(new Span { Text = ": " });
            sleepStatsText.Spans.Add(new Span { Text = LocalizedResources.Sleeps, TextTransform = TextTransform.Lowercase });
            sleepStatsLabel.FormattedText = sleepStatsText;
            sleepStatsHeader.Children.Add(sleepStatsLabel);
            var resetSleepStatsButton = new TransparentImageButton();
            Grid.SetColumn(resetSleepStatsButton, 1);
            resetSleepStatsButton.SetBinding(FrameWithTap.CommandProperty, new Binding("ResetSleepStatsCommand", BindingMode.OneTime));
            resetSleepStatsButton.SetBinding(FrameWithTap.CommandParameterProperty, new Binding(".", BindingMode.OneTime));
            resetSleepStatsButton.Source = (ImageSource)FindResource("DeleteIcon");
            sleepStatsHeader.Children.Add(resetSleepStatsButton);
            content.Children.Add(sleepStatsHeader);

            var selectSleepStatsButton = new InputButton();
            selectSleepStatsButton.SetBinding(FrameWithTap.CommandProperty, new Binding("SelectSleepStatsCommand", BindingMode.OneTime));
            selectSleepStatsButton.SetValue(VisualElement.IsVisibleProperty, AppFeatureHelper.WithExportStats);
            selectSleepStatsButton.SetValue(CustomButtonBase.TextProperty, LocalizedResources.Select_Verb);
            content.Children.Add(selectSleepStatsButton);

            var sleepStatsList = new StackLayout
            {
                Margin = new Thickness(0, 8, 0, 0),
                Spacing = 8
            };
            sleepStatsList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("SelectedSleepStats"));
            BindableLayout.SetItemTemplate(sleepStatsList, new DataTemplate(typeof(SelectableCellWithDelete)));
            sleepStatsList.SetBinding(VisualElement.IsVisibleProperty, AllTrue(AppFeatureHelper.WithExportStats, DeviceHelper.IsPhone));
            content.Children.Add(sleepStatsList);

            var sleepStatsWrap = new WrapLayout { Margin = new Thickness(0, 12, 0, 0) };
            sleepStatsWrap.SetValue(WrapLayout.SpacingProperty, 12d);
            sleepStatsWrap.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("SelectedSleepStats"));
            BindableLayout.SetItemTemplate(sleepStatsWrap, new DataTemplate(typeof(SelectableCellWithDelete)));
            sleepStatsWrap.SetBinding(VisualElement.IsVisibleProperty, AllTrue(AppFeatureHelper.WithExportStats, DeviceHelper.IsTablet));
            content.Children.Add(sleepStatsWrap);

            var eventStatsHeader = new Grid
            {
                Margin = new Thickness(0, 24, 0, 6),
                IsVisible = AppFeatureHelper.WithExportStats
            };
            eventStatsHeader.ColumnDefinitions.Add(new ColumnDefinition());
            eventStatsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var eventStatsLabel = new Label
            {
                Style = (Style)FindResource("PrimaryLabelStyle"),
                VerticalOptions = LayoutOptions.End
            };
            var eventStatsText = new FormattedString();
            eventStatsText.Spans.Add(new Span { Text = LocalizedResources.Stats });
            eventStatsText.Spans.Add(new Span { Text = ": " });
            eventStatsText.Spans.Add(new Span { Text = LocalizedResources.Events, TextTransform = TextTransform.Lowercase });
            eventStatsLabel.FormattedText = eventStatsText;
            eventStatsHeader.Children.Add(eventStatsLabel);
            var resetEventStatsButton = new TransparentImageButton();
            Grid.SetColumn(resetEventStatsButton, 1);
            resetEventStatsButton.SetBinding(FrameWithTap.CommandProperty, new Binding("ResetEventStatsCommand", BindingMode.OneTime));
            resetEventStatsButton.SetBinding(FrameWithTap.CommandParameterProperty, new Binding(".", BindingMode.OneTime));
            resetEventStatsButton.Source = (ImageSource)FindResource("DeleteIcon");
            eventStatsHeader.Children.Add(resetEventStatsButton);
            content.Children.Add(eventStatsHeader);

            var selectEventStatsButton = new InputButton();
            selectEventStatsButton.SetBinding(FrameWithTap.CommandProperty, new Binding("SelectEventsStatsCommand", BindingMode.OneTime));
            selectEventStatsButton.SetValue(VisualElement.IsVisibleProperty, AppFeatureHelper.WithExportStats);
            selectEventStatsButton.SetValue(CustomButtonBase.TextProperty, LocalizedResources.Select_Verb);
            content.Children.Add(selectEventStatsButton);

            var eventStatsList = new StackLayout
            {
                Margin = new Thickness(0, 8, 0, 0),
                Spacing = 8
            };
            eventStatsList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("SelectedEventStats"));
            BindableLayout.SetItemTemplate(eventStatsList, new DataTemplate(typeof(SelectableCellWithDelete)));
            eventStatsList.SetBinding(VisualElement.IsVisibleProperty, AllTrue(AppFeatureHelper.WithExportStats, DeviceHelper.IsPhone));
            content.Children.Add(eventStatsList);

            var eventStatsWrap = new WrapLayout { Margin = new Thickness(0, 12, 0, 0) };
            eventStatsWrap.SetValue(WrapLayout.SpacingProperty, 12d);
            eventStatsWrap.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("SelectedEventStats"));
            BindableLayout.SetItemTemplate(eventStatsWrap, new DataTemplate(typeof(SelectableCellWithDelete)));
            eventStatsWrap.SetBinding(VisualElement.IsVisibleProperty, AllTrue(AppFeatureHelper.WithExportStats, DeviceHelper.IsTablet));
            content.Children.Add(eventStatsWrap);

            var scrollView = new ScrollView { Content = content };
            grdRoot.Children.Add(scrollView);

            var bottomPanel = new ContentView();
            Grid.SetRow(bottomPanel, 2);
            bottomPanel.SetBinding(Layout.PaddingProperty, new Binding("LeftRightPadding"));
            btnAction.SetBinding(BottomButtonControl.CommandProperty, new Binding("ExportCommand", BindingMode.OneTime));
            btnAction.SetValue(BottomButtonControl.TextProperty, LocalizedResources.Common_Create);
            bottomPanel.Content = btnAction;
            grdRoot.Children.Add(bottomPanel);

            var indicator = new LoadingWidget();
            Grid.SetRow(indicator, 0);
            indicator.SetBinding(LoadingWidget.IsRunningProperty, new Binding("IsAnimationVisible"));
            grdRoot.Children.Add(indicator);

            Content = grdRoot;
        }

        object FindResource(string key)
        {
            // Page-level resources win over application-wide ones with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        MultiBinding AllTrue(bool first, bool second)
        {
            var multiBinding = new MultiBinding
            {
                Converter = (IMultiValueConverter)FindResource("AllTrueMultiConverter")
            };
            // Each fixed flag becomes a self-bound source, so stats on with a phone yields true,
            // true for the converter.
            multiBinding.Bindings.Add(new Binding(".", source: first));
            multiBinding.Bindings.Add(new Binding(".", source: second));
            return multiBinding;
        }
    }
}
