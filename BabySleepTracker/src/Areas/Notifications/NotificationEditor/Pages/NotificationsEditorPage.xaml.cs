/*
 * Builds the notification editor form in code: comment, alarm type, time, date or interval, repeat
 * and silent options in a scroll view, with a Save button pinned beneath. Every input binds to a
 * fresh NotificationEditorViewModel, and IsInterval decides which pickers show.
 */
using BabySleepTracker.Areas.Notifications.Editor;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using XamarinForms.Core.Controls.Layouts;
using XamarinForms.Core.Controls.Pickers;
using XamarinForms.Core.Controls.Renderers;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Notifications.NotificationEditor.Pages
{
    public partial class NotificationsEditorPage : PageWithBanner
    {
        private Grid grd;
        private BottomButtonControl btnAction;

        public NotificationsEditorPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Title = LocalizedResources.Notification_Editor_Title;
            SetBinding(VisualElement.InputTransparentProperty, new Binding("InputTransparent"));
            BindingContext = new NotificationEditorViewModel();

            // Comment header with delete icon
            var commentHeader = new Grid
            {
                Margin = new Thickness(0, 0, 0, 6),
                ColumnSpacing = 8
            };
            commentHeader.ColumnDefinitions.Add(new ColumnDefinition());
            commentHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            commentHeader.Children.Add(new Label
            {
                Style = GetResource<Style>("PrimaryLabelStyle"),
                VerticalOptions = LayoutOptions.End,
                Text = LocalizedResources.Comment
            });

            var deleteButton = new ImageButton
            {
                HeightRequest = GetResource<double>("ImageHeight"),
                WidthRequest = GetResource<double>("ImageHeight"),
                BackgroundColor = Color.Transparent
            };
            Grid.SetColumn(deleteButton, 1);
            deleteButton.SetOnAppTheme(IconTintColorEffect.TintColorProperty,
                GetResource<Color>("PrimaryLight"),
                GetResource<Color>("PrimaryDark"));
            deleteButton.Source = GetResource<ImageSource>("DeleteIcon");
            commentHeader.Children.Add(deleteButton);

            // Comment input
            var commentEntry = new Entry
            {
                FontSize = FontHelper.CaptionFontSize,
                BackgroundColor = Color.Transparent
            };
            commentEntry.SetBinding(Entry.TextProperty, new Binding("Comment", BindingMode.TwoWay));
            deleteButton.Clicked += (s, e) => commentEntry.Text = string.Empty;
            commentEntry.SetOnAppTheme(Entry.TextColorProperty,
                GetResource<Color>("PrimaryTextLight"),
                GetResource<Color>("PrimaryTextDark"));
            var commentBorder = new InputBorder { Content = commentEntry };

            // Time header
            var timeHeaderLabel = new Label
            {
                Style = GetResource<Style>("PrimaryLabelStyle"),
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 32, 0, 6),
                Text = LocalizedResources.Notifications_Time
            };

            // Alarm type selector
            var alarmTypeLabel = new Label
            {
                Style = GetResource<Style>("DateTimeLabelStyle"),
                FontAttributes = FontAttributes.Bold
            };
            alarmTypeLabel.SetBinding(Label.TextProperty, "SelectedAlarmTypeString");
            var alarmTypeBorder = new InputBorderWithTap { Content = alarmTypeLabel };
            alarmTypeBorder.SetBinding(FrameWithTap.CommandProperty, new Binding("ShowAlarmTypeCommand", BindingMode.OneTime));

            // Interval picker
            var intervalLabel = new Label { Style = GetResource<Style>("DateTimeLabelStyle") };
            intervalLabel.SetBinding(Label.FormattedTextProperty,
                new Binding("Interval", converter: GetResource<IValueConverter>("TimeFormattedConverter")));
            var intervalPicker = new TimePickerControl
            {
                Margin = new Thickness(0, 12, 0, 0),
                Padding = GetResource<Thickness>("InputLayoutPadding")
            };
            intervalPicker.SetValue(CustomFrame.CornerRadiusProperty, GetResource<CornerRadius>("ContentFrameCorners"));
            intervalPicker.SetBinding(VisualElement.IsVisibleProperty, "IsInterval");
            intervalPicker.SetBinding(TimePickerControl.SelectedTimeProperty, new Binding("Interval", BindingMode.TwoWay));
            intervalPicker.SetValue(PickerBase.ContentViewProperty, intervalLabel);

            // Time and date pickers
            var timeDateGrid = new Grid
            {
                ColumnSpacing = new OnIdiom<double> { Phone = 1, Tablet = 2 },
                Margin = new Thickness(0, 12, 0, 0)
            };
            timeDateGrid.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsInterval",
                    converter: GetResource<IValueConverter>("ToVisibilityConverter"),
                    converterParameter: "i"));
            timeDateGrid.ColumnDefinitions.Add(new ColumnDefinition());
            timeDateGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var timeValueLabel = new Label { Style = GetResource<Style>("DateTimeLabelStyle") };
            timeValueLabel.SetBinding(Label.FormattedTextProperty,
                new Binding("Time", converter: GetResource<IValueConverter>("TimeFormattedConverter")));
            var timePicker = new TimePickerControl
            {
                Padding = GetResource<Thickness>("InputLayoutPadding")
            };
            timePicker.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(10, 0, 10, 0));
            timePicker.SetBinding(TimePickerControl.SelectedTimeProperty, new Binding("Time", BindingMode.TwoWay));
            timePicker.SetBinding(TimePickerControl.MinimumTimeProperty, new Binding("MinimumTime", BindingMode.OneWay));
            timePicker.SetValue(PickerBase.ContentViewProperty, timeValueLabel);
            timeDateGrid.Children.Add(timePicker);

            var dateValueLabel = new Label { Style = GetResource<Style>("DateTimeLabelStyle") };
            dateValueLabel.SetBinding(Label.FormattedTextProperty,
                new Binding("Date",
                    converter: GetResource<IValueConverter>("DateFormattedConverter"),
                    converterParameter: "dd MMMM"));
            var datePicker = new DatePickerControl
            {
                Padding = GetResource<Thickness>("InputLayoutPadding")
            };
            Grid.SetColumn(datePicker, 1);
            datePicker.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(0, 10, 0, 10));
            datePicker.SetBinding(DatePickerControl.SelectedDateProperty, new Binding("Date", BindingMode.TwoWay));
            datePicker.SetBinding(DatePickerControl.MinimumDateProperty, new Binding("MinimumDate", BindingMode.OneWay));
            datePicker.SetValue(PickerBase.ContentViewProperty, dateValueLabel);
            timeDateGrid.Children.Add(datePicker);

            // Repeat header
            var repeatHeaderLabel = new Label
            {
                Style = GetResource<Style>("PrimaryLabelStyle"),
                Text = LocalizedResources.Repeat,
                Margin = new Thickness(0, 16, 0, 6)
            };
            repeatHeaderLabel.SetBinding(VisualElement.IsVisibleProperty, "IsInterval");

            // Repeat type selector
            var repeatTypeLabel = new Label
            {
                Style = GetResource<Style>("DateTimeLabelStyle"),
                FontAttributes = FontAttributes.Bold
            };
            repeatTypeLabel.SetBinding(Label.TextProperty, "SelectedRepeatString");
            var repeatTypeBorder = new InputBorderWithTap { Content = repeatTypeLabel };
            repeatTypeBorder.SetBinding(FrameWithTap.CommandProperty, new Binding("ShowRepeatTypeCommand", BindingMode.OneTime));
            repeatTypeBorder.SetBinding(VisualElement.IsVisibleProperty, "IsInterval");

            // Custom repeat interval
            var repeatIntervalLabel = new Label { Style = GetResource<Style>("DateTimeLabelStyle") };
            repeatIntervalLabel.SetBinding(Label.FormattedTextProperty,
                new Binding("RepeatInterval", converter: GetResource<IValueConverter>("TimeFormattedConverter")));
            var repeatIntervalPicker = new TimePickerControl
            {
                Padding = GetResource<Thickness>("InputLayoutPadding")
            };
            repeatIntervalPicker.SetBinding(TimePickerControl.SelectedTimeProperty, new Binding("RepeatInterval", BindingMode.TwoWay));
            repeatIntervalPicker.SetValue(PickerBase.ContentViewProperty, repeatIntervalLabel);

            var repeatIntervalBorder = new XamarinForms.Core.Controls.Border
            {
                Margin = new Thickness(0, 12, 0, 0),
                Content = repeatIntervalPicker
            };
            repeatIntervalBorder.SetValue(CustomFrame.CornerRadiusProperty, GetResource<CornerRadius>("ContentFrameCorners"));
            repeatIntervalBorder.SetBinding(VisualElement.IsVisibleProperty, "IsCustomRepeat");

            // Silent option
            var soundlessCheckbox = new SettingsCheckboxControl
            {
                Margin = new Thickness(0, 32, 0, 0)
            };
            soundlessCheckbox.SetValue(SettingsCheckboxControl.TextProperty, LocalizedResources.Soundless);
            soundlessCheckbox.SetBinding(SettingsCheckboxControl.IsCheckedProperty, new Binding("WithoutSound", BindingMode.TwoWay));

            var stack = new StackLayout
            {
                Padding = new Thickness(0, 16, 0, 96),
                Spacing = 0
            };
            stack.Children.Add(commentHeader);
            stack.Children.Add(commentBorder);
            stack.Children.Add(timeHeaderLabel);
            stack.Children.Add(alarmTypeBorder);
            stack.Children.Add(intervalPicker);
            stack.Children.Add(timeDateGrid);
            stack.Children.Add(repeatHeaderLabel);
            stack.Children.Add(repeatTypeBorder);
            stack.Children.Add(repeatIntervalBorder);
            stack.Children.Add(soundlessCheckbox);

            var scrollView = new ScrollView { Content = stack };
            Grid.SetRow(scrollView, 0);
            scrollView.SetBinding(Layout.PaddingProperty, "LeftRightPadding");

            // Save button
            btnAction = new BottomButtonControl();
            btnAction.SetBinding(BottomButtonControl.CommandProperty, new Binding("SaveCommand", BindingMode.OneTime));
            btnAction.SetValue(BottomButtonControl.TextProperty, LocalizedResources.Common_Save);

            var bottomContainer = new ContentView
            {
                VerticalOptions = LayoutOptions.End,
                Content = btnAction
            };
            Grid.SetRow(bottomContainer, 1);
            bottomContainer.SetBinding(View.MarginProperty, "LeftRightPadding");

            grd = new Grid();
            grd.RowDefinitions.Add(new RowDefinition());
            grd.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grd.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grd.Children.Add(scrollView);
            grd.Children.Add(bottomContainer);

            Content = grd;
        }

        private T GetResource<T>(string key)
        {
            // Page-level resources win over application ones; a key found in neither throws, and a
            // value of the wrong type fails the cast.
            return Resources.TryGetValue(key, out var value)
                ? (T)value
                : (T)Application.Current.Resources[key];
        }
    }
}
