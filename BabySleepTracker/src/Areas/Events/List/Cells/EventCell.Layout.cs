/*
 * Builds the event cell's view tree in code: parent sleep indicators on both sides of a three-row
 * grid (end time, event body with stop button, start time), bound to the cell's data and styled
 * from resources.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Events.List.Cells
{
    public partial class EventCell : Grid
    {
        private void InitializeComponent()
        {
            var leftParentIndicator = new EventListParentSleepIndicator
            {
                HorizontalOptions = LayoutOptions.Start
            };
            leftParentIndicator.SetBinding(ContentViewWithTap.CommandProperty, new Binding("ShowParentInfoCommand", BindingMode.OneTime));
            leftParentIndicator.SetBinding(EventListParentSleepIndicator.ParentTypeProperty, new Binding("ParentType"));
            Children.Add(leftParentIndicator);

            var contentGrid = new Grid
            {
                RowSpacing = Device.Idiom == TargetIdiom.Phone ? 6d : Device.Idiom == TargetIdiom.Tablet ? 10d : 0d
            };
            contentGrid.SetBinding(View.MarginProperty, new Binding("LeftRightPadding"));
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Top line: end time, separator, rest before
            var topGrid = new Grid { ColumnSpacing = 0 };
            Grid.SetRow(topGrid, 0);
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            topGrid.ColumnDefinitions.Add(new ColumnDefinition());
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var topTimeLabel = new LabelWithTap
            {
                Margin = new Thickness(0, 0, 8, 0),
                LineBreakMode = LineBreakMode.NoWrap,
                TextTransform = TextTransform.Uppercase,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(topTimeLabel, 0);
            topTimeLabel.SetBinding(Label.FormattedTextProperty, new Binding("TopTimeText", BindingMode.OneTime));
            topTimeLabel.SetBinding(LabelWithTap.CommandProperty, new Binding("TapOnEndTimeCommand", BindingMode.OneTime));
            topTimeLabel.SetBinding(LabelWithTap.CommandParameterProperty, new Binding(".", BindingMode.OneTime));
            topGrid.Children.Add(topTimeLabel);

            var topSeparator = new BoxView
            {
                HeightRequest = 0.5,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(topSeparator, 1);
            topSeparator.SetOnAppTheme<object>(BoxView.ColorProperty, GetResource("SeparatorLight"), GetResource("InputDark"));
            topGrid.Children.Add(topSeparator);

            var topRestLabel = new LabelWithTap
            {
                Margin = new Thickness(6, 0, 0, 0),
                FontSize = FontHelper.SmallestTextFontSize,
                TextTransform = TextTransform.Uppercase,
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(topRestLabel, 2);
            topRestLabel.SetBinding(Label.TextProperty, new Binding("TopRestText", BindingMode.OneTime));
            topRestLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("TopRestText", BindingMode.OneTime, (IValueConverter)GetResource("ToVisibilityConverter")));
            topRestLabel.SetBinding(LabelWithTap.CommandProperty, new Binding("TopRestTapCommand", BindingMode.OneTime));
            topRestLabel.SetOnAppTheme<object>(Label.TextColorProperty, GetResource("SecondaryTextLight"), GetResource("SecondaryTextDark"));
            topGrid.Children.Add(topRestLabel);

            contentGrid.Children.Add(topGrid);

            // Middle line: event body and stop button
            var eventGrid = new Grid { ColumnSpacing = 0 };
            Grid.SetRow(eventGrid, 1);
            eventGrid.ColumnDefinitions.Add(new ColumnDefinition());
            eventGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var eventBorder = new InputBorderWithTap();
            Grid.SetColumn(eventBorder, 0);
            eventBorder.SetBinding(BorderWithTap.CommandProperty, new Binding("TapCommand", BindingMode.OneTime));
            eventBorder.SetBinding(BorderWithTap.CommandParameterProperty, new Binding(".", BindingMode.OneTime));

            var eventContentGrid = new Grid { ColumnSpacing = 8 };
            eventContentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            eventContentGrid.ColumnDefinitions.Add(new ColumnDefinition());
            eventContentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            eventContentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var eventColorIndicator = new LightDarkIndicator
            {
                WidthRequest = 12,
                HeightRequest = 12,
                CornerRadius = 6,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(eventColorIndicator, 0);
            eventColorIndicator.SetOnAppTheme<object>(Frame.BorderColorProperty, GetResource("PageLight"), GetResource("PageDark"));
            eventColorIndicator.SetBinding(LightDarkIndicator.LightDarkColorProperty, new Binding("EventColor", BindingMode.OneTime));
            eventContentGrid.Children.Add(eventColorIndicator);

            var eventContentLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(eventContentLabel, 1);
            eventContentLabel.SetBinding(Label.FormattedTextProperty, new Binding("EventContent", BindingMode.OneTime));
            eventContentGrid.Children.Add(eventContentLabel);

            var orderBadge = new BadgeWidget
            {
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(orderBadge, 2);
            orderBadge.SetBinding(VisualElement.IsVisibleProperty, new Binding("Order", BindingMode.OneTime, (IValueConverter)GetResource("ToVisibilityConverter")));
            orderBadge.SetBinding(BadgeWidget.TextProperty, new Binding("Order", BindingMode.OneTime));
            eventContentGrid.Children.Add(orderBadge);

            var dayNightImage = new DayNightImageView
            {
                HeightRequest = 16,
                WidthRequest = 16,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(dayNightImage, 3);
            dayNightImage.SetBinding(DayNightImageView.IsNightProperty, new Binding("IsNight", BindingMode.OneTime));
            dayNightImage.SetBinding(DayNightImageView.IsPastProperty, new Binding("IsPast", BindingMode.OneTime));
            eventContentGrid.Children.Add(dayNightImage);

            eventBorder.Content = eventContentGrid;
            eventGrid.Children.Add(eventBorder);

            var stopBorder = new InputBorderWithTap
            {
                Margin = new Thickness(8, 0, 0, 0),
                Padding = new Thickness(8),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(stopBorder, 1);
            stopBorder.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsStopButtonVisible"));
            stopBorder.SetBinding(BorderWithTap.CommandProperty, new Binding("StopEventCommand", BindingMode.OneTime));
            stopBorder.SetBinding(BorderWithTap.CommandParameterProperty, new Binding(".", BindingMode.OneTime));

            var stopImage = new TintedImage
            {
                HeightRequest = (double)GetResource("ImageHeight"),
                WidthRequest = (double)GetResource("ImageHeight"),
                VerticalOptions = LayoutOptions.Center
            };
            stopImage.SetOnAppTheme<object>(TintedImage.TintColorProperty, GetResource("AccentLight"), GetResource("AccentDark"));
            stopImage.Source = (ImageSource)GetResource("TimeStopIcon");

            stopBorder.Content = stopImage;
            eventGrid.Children.Add(stopBorder);

            contentGrid.Children.Add(eventGrid);

            // Bottom line: start time, separator, rest after
            var bottomGrid = new Grid { ColumnSpacing = 0 };
            Grid.SetRow(bottomGrid, 2);
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition());
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var bottomTimeLabel = new LabelWithTap
            {
                Margin = new Thickness(0, 0, 8, 0),
                TextTransform = TextTransform.Uppercase,
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(bottomTimeLabel, 0);
            bottomTimeLabel.SetBinding(Label.FormattedTextProperty, new Binding("BottomTimeText", BindingMode.OneTime));
            bottomTimeLabel.SetBinding(LabelWithTap.CommandProperty, new Binding("TapOnStartCommand", BindingMode.OneTime));
            bottomTimeLabel.SetBinding(LabelWithTap.CommandParameterProperty, new Binding(".", BindingMode.OneTime));
            bottomGrid.Children.Add(bottomTimeLabel);

            var widthPlaceholderLabel = new Label
            {
                Text = "59:59",
                Opacity = 0,
                FontAttributes = FontAttributes.Bold,
                FontSize = FontHelper.SecondaryTextFontSize,
                TextTransform = TextTransform.Uppercase,
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(widthPlaceholderLabel, 0);
            bottomGrid.Children.Add(widthPlaceholderLabel);

            var bottomSeparator = new BoxView
            {
                HeightRequest = 0.5,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(bottomSeparator, 1);
            bottomSeparator.SetOnAppTheme<object>(BoxView.ColorProperty, GetResource("SeparatorLight"), GetResource("InputDark"));
            bottomGrid.Children.Add(bottomSeparator);

            var bottomRestLabel = new LabelWithTap
            {
                Margin = new Thickness(6, 0, 0, 0),
                FontSize = FontHelper.SmallestTextFontSize,
                TextTransform = TextTransform.Uppercase,
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(bottomRestLabel, 2);
            bottomRestLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BottomRestText", BindingMode.OneTime, (IValueConverter)GetResource("ToVisibilityConverter")));
            bottomRestLabel.SetBinding(Label.TextProperty, new Binding("BottomRestText", BindingMode.OneTime));
            bottomRestLabel.SetBinding(LabelWithTap.CommandProperty, new Binding("BottomRestTapCommand", BindingMode.OneTime));
            bottomRestLabel.SetOnAppTheme<object>(Label.TextColorProperty, GetResource("SecondaryTextLight"), GetResource("SecondaryTextDark"));
            bottomGrid.Children.Add(bottomRestLabel);

            contentGrid.Children.Add(bottomGrid);
            Children.Add(contentGrid);

            var rightParentIndicator = new EventListParentSleepIndicator
            {
                HorizontalOptions = LayoutOptions.End
            };
            rightParentIndicator.SetBinding(ContentViewWithTap.CommandProperty, new Binding("ShowParentInfoCommand", BindingMode.OneTime));
            rightParentIndicator.SetBinding(EventListParentSleepIndicator.ParentTypeProperty, new Binding("ParentType"));
            Children.Add(rightParentIndicator);
        }

        private object GetResource(string key)
        {
            // Checks the cell's own resources first, then falls back to application-wide
            // resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
