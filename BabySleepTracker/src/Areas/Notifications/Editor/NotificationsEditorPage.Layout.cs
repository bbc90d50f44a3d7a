/*
 * Builds the notification editor screen in code: a scrolling form with a comment entry, alarm type
 * selector, interval or time and date pickers, repeat options and a soundless checkbox, plus a
 * save button in the row below. Controls bind to the NotificationEditorViewModel set as the page's
 * binding context, and parts show or hide with IsInterval and IsCustomRepeat.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Controls.Pickers;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Notifications.Editor
{
    public partial class NotificationsEditorPage : PageWithBanner
    {
        private Grid grd;
        private BottomButtonControl btnAction;

        public NotificationsEditorPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The value is cast straight to T, so it must be stored as exactly that type, such as a
        /// double for ImageHeight.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Picker display label whose formatted text comes from converting the bound value, with an
        /// optional format such as "dd MMMM".
        /// </summary>
        private static Label CreateFormattedLabel(string path, string converterKey, object converterParameter = null)
        {
            var label = new Label();
            label.SetBinding(Label.FormattedTextProperty,
                new Binding(path, converter: GetResource<IValueConverter>(converterKey), converterParameter: converterParameter));
            label.Style = GetResource<Style>("DateTimeLabelStyle");
            return label;
        }

        private void InitializeComponent()
        {
            Title = LocalizedResources.Notification_Editor_Title;
            SetBinding(InputTransparentProperty, new Binding("InputTransparent"));
            BindingContext = new NotificationEditorViewModel();

            grd = new Grid();
            grd.RowDefinitions.Add(new RowDefinition());
            grd.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grd.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var scrollView = new ScrollView();
            Grid.SetRow(scrollView, 0);
            scrollView.SetBinding(Layout.PaddingProperty, new Binding("LeftRightPadding"));

            var stack = new StackLayout
            {
                Padding = new Thickness(0, 16, 0, 96),
                Spacing = 0
            };

            var commentHeader = new Grid
            {
                Margin = new Thickness(0, 0, 0, 6),
                ColumnSpacing = 8
            };
            commentHeader.ColumnDefinitions.Add(new ColumnDefinition());
            commentHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var commentLabel = new Label
            {
                Style = GetResource<Style>("PrimaryLabelStyle"),
                VerticalOptions = LayoutOptions.End,
                Text = LocalizedResources.Comment
            };
            commentHeader.Children.Add(commentLabel);

            var deleteButton = new ImageButton();
            Grid.SetColumn(deleteButton, 1);
            deleteButton.HeightRequest = GetResource<double>("ImageHeight");
            deleteButton.WidthRequest = GetResource<double>("ImageHeight");
            deleteButton.BackgroundColor = Color.Transparent;
            deleteButton.SetAppThemeColor(IconTintColorEffect.TintColorProperty,
                GetResource<Color>("PrimaryLight"), GetResource<Color>("PrimaryDark"));
            deleteButton.Source = GetResource<ImageSource>("DeleteIcon");
            commentHeader.Children.Add(deleteButton);
            stack.Children.Add(commentHeader);

            var commentEntry = new Entry { FontSize = FontHelper.CaptionFontSize };
            commentEntry.SetBinding(Entry.TextProperty, new Binding("Comment", BindingMode.TwoWay));
            deleteButton.Clicked += (s, e) => commentEntry.Text = string.Empty;
            commentEntry.SetAppThemeColor(Entry.TextColorProperty,
                GetResource<Color>("PrimaryTextLight"), GetResource<Color>("PrimaryTextDark"));
            commentEntry.BackgroundColor = Color.Transparent;
            var commentBorder = new InputBorder();
            commentBorder.SetValue(ContentView.ContentProperty, commentEntry);
            stack.Children.Add(commentBorder);

            var timeLabel = new Label
            {
                Style = GetResource<Style>("PrimaryLabelStyle"),
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 32, 0, 6),
                Text = LocalizedResources.Notifications_Time
            };
            stack.Children.Add(timeLabel);

            var alarmTypeBorder = new InputBorderWithTap();
            alarmTypeBorder.SetBinding(BorderWithTap.CommandProperty, new Binding("ShowAlarmTypeCommand", BindingMode.OneTime));
            var alarmTypeLabel = new Label
            {
                Style = GetResource<Style>("DateTimeLabelStyle"),
                FontAttributes = FontAttributes.Bold
            };
            alarmTypeLabel.SetBinding(Label.TextProperty, new Binding("SelectedAlarmTypeString"));
            alarmTypeBorder.SetValue(ContentView.ContentProperty, alarmTypeLabel);
            stack.Children.Add(alarmTypeBorder);

            var intervalPicker = new TimePickerControl();
            intervalPicker.SetValue(Frame.CornerRadiusProperty, 10f);
            intervalPicker.SetBinding(IsVisibleProperty, new Binding("IsInterval"));
            intervalPicker.Margin = new Thickness(0, 12, 0, 0);
            intervalPicker.SetBinding(TimePickerControl.SelectedTimeProperty, new Binding("Interval", BindingMode.TwoWay));
            intervalPicker.Padding = GetResource<Thickness>("InputLayoutPadding");
            intervalPicker.SetValue(PickerBase.ContentViewProperty, CreateFormattedLabel("Interval", "TimeFormattedConverter"));
            stack.Children.Add(intervalPicker);

            var dateTimeGrid = new Grid
            {
                ColumnSpacing = new OnIdiom<double> { Phone = 1, Tablet = 2 },
                Margin = new Thickness(0, 12, 0, 0)
            };
            dateTimeGrid.SetBinding(IsVisibleProperty,
                new Binding("IsInterval", converter: GetResource<IValueConverter>("ToVisibilityConverter"), converterParameter: "i"));
            dateTimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
            dateTimeGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var timePicker = new TimePickerControl();
            timePicker.SetValue(Frame.CornerRadiusProperty, 100100f);
            timePicker.SetBinding(TimePickerControl.SelectedTimeProperty, new Binding("Time", BindingMode.TwoWay));
            timePicker.SetBinding(TimePickerControl.MinimumTimeProperty, new Binding("MinimumTime", BindingMode.OneWay));
            timePicker.Padding = GetResource<Thickness>("InputLayoutPadding");
            timePicker.SetValue(PickerBase.ContentViewProperty, CreateFormattedLabel("Time", "TimeFormattedConverter"));
            dateTimeGrid.Children.Add(timePicker);

            var datePicker = new DatePickerControl();
            Grid.SetColumn(datePicker, 1);
            datePicker.SetValue(Frame.CornerRadiusProperty, 10010f);
            datePicker.SetBinding(DatePickerControl.SelectedDateProperty, new Binding("Date", BindingMode.TwoWay));
            datePicker.SetBinding(DatePickerControl.MinimumDateProperty, new Binding("MinimumDate", BindingMode.OneWay));
            datePicker.Padding = GetResource<Thickness>("InputLayoutPadding");
            datePicker.SetValue(PickerBase.ContentViewProperty, CreateFormattedLabel("Date", "DateFormattedConverter", "dd MMMM"));
            dateTimeGrid.Children.Add(datePicker);
            stack.Children.Add(dateTimeGrid);

            var repeatLabel = new Label
            {
                Style = GetResource<Style>("PrimaryLabelStyle"),
                Text = LocalizedResources.Repeat,
                Margin = new Thickness(0, 16, 0, 6)
            };
            repeatLabel.SetBinding(IsVisibleProperty, new Binding("IsInterval"));
            stack.Children.Add(repeatLabel);

            var repeatBorder = new InputBorderWithTap();
            repeatBorder.SetBinding(BorderWithTap.CommandProperty, new Binding("ShowRepeatTypeCommand", BindingMode.OneTime));
            repeatBorder.SetBinding(IsVisibleProperty, new Binding("IsInterval"));
            var repeatTypeLabel = new Label
            {
                Style = GetResource<Style>("DateTimeLabelStyle"),
                FontAttributes = FontAttributes.Bold
            };
            repeatTypeLabel.SetBinding(Label.TextProperty, new Binding("SelectedRepeatString"));
            repeatBorder.SetValue(ContentView.ContentProperty, repeatTypeLabel);
            stack.Children.Add(repeatBorder);

            var customRepeatBorder = new Border
            {
                CornerRadius = GetResource<float>("ContentFrameCorners")
            };
            customRepeatBorder.SetBinding(IsVisibleProperty, new Binding("IsCustomRepeat"));
            customRepeatBorder.Margin = new Thickness(0, 12, 0, 0);
            var repeatIntervalPicker = new TimePickerControl();
            repeatIntervalPicker.SetBinding(TimePickerControl.SelectedTimeProperty, new Binding("RepeatInterval", BindingMode.TwoWay));
            repeatIntervalPicker.Padding = GetResource<Thickness>("InputLayoutPadding");
            repeatIntervalPicker.SetValue(PickerBase.ContentViewProperty, CreateFormattedLabel("RepeatInterval", "TimeFormattedConverter"));
            customRepeatBorder.SetValue(ContentView.ContentProperty, repeatIntervalPicker);
            stack.Children.Add(customRepeatBorder);

            var soundlessCheckbox = new SettingsCheckboxControl { Margin = new Thickness(0, 32, 0, 0) };
            soundlessCheckbox.SetValue(SettingsCheckboxControl.TextProperty, LocalizedResources.Soundless);
            soundlessCheckbox.SetBinding(SettingsCheckboxControl.IsCheckedProperty, new Binding("WithoutSound", BindingMode.TwoWay));
            stack.Children.Add(soundlessCheckbox);

            scrollView.Content = stack;
            grd.Children.Add(scrollView);

            var bottomContainer = new ContentView();
            Grid.SetRow(bottomContainer, 1);
            bottomContainer.VerticalOptions = LayoutOptions.End;
            bottomContainer.SetBinding(MarginProperty, new Binding("LeftRightPadding"));

            btnAction = new BottomButtonControl { StyleId = "btnAction" };
            btnAction.SetBinding(BottomButtonControl.CommandProperty, new Binding("SaveCommand", BindingMode.OneTime));
            btnAction.SetValue(BottomButtonControl.TextProperty, LocalizedResources.Common_Save);
            bottomContainer.Content = btnAction;
            grd.Children.Add(bottomContainer);

            grd.StyleId = "grd";
            Content = grd;
        }
    }
}
