/*
 * Builds the export page's visual tree in code and binds it to a new SleepExcelExportViewModel
 * that it creates itself. The root grid holds a scroll view with the day-calculation setting, the
 * start and end date pickers, the option checkboxes, and a sleep section and an event section of
 * stats. The loading widget is layered over that content. Small static builders make the repeated
 * pieces, and each one reads styles, colours and sizes through FindResource.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Infrastructure.Controls.Cells;
using BabySleepTracker.Infrastructure.Controls.Labels;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Controls.Pickers;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Sleeps.SleepExcelExport;

public partial class SleepExcelExportPage : PageWithBanner
{
	/// <summary>
	/// The scroll view and the loading widget both sit in row 0; the widget is added last, so it
	/// draws above the content.
	/// </summary>
	private Grid grdRoot;
	/// <summary>
	/// Children are stacked in visual order, so the order of the Add calls below sets the on-screen
	/// order.
	/// </summary>
	private StackLayout stkContent;

	/// <summary>
	/// The binding context must be set before the toolbar and child bindings resolve against the
	/// view model.
	/// </summary>
	private void InitializeComponent()
	{
		var viewModel = new SleepExcelExportViewModel();

		SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, false);
		Title = LocalizedResources.Export;
		this.SetBinding(VisualElement.InputTransparentProperty, nameof(SleepExcelExportViewModel.InputTransparent));
		BindingContext = viewModel;

		var exportItem = new ToolbarItem { Text = LocalizedResources.Create_Verb };
		exportItem.SetBinding(MenuItem.CommandProperty, nameof(SleepExcelExportViewModel.ExportCommand), BindingMode.OneTime);
		ToolbarItems.Add(exportItem);

		grdRoot = new Grid
		{
			RowSpacing = 0,
			RowDefinitions =
			{
				new RowDefinition(),
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto }
			}
		};

		stkContent = new StackLayout { Spacing = 0 };

		var dayCalculationButton = new SettingButtonWithVerticalDetail();
		dayCalculationButton.SetBinding(BorderWithTap.CommandProperty, nameof(SleepExcelExportViewModel.ShowCalculationTypeCommand), BindingMode.OneTime);
		dayCalculationButton.SetValue(SettingButtonBase.TextProperty, LocalizedResources.DayCalculation);
		dayCalculationButton.SetBinding(SettingButtonWithVerticalDetail.DetailProperty, nameof(SleepExcelExportViewModel.SelectedDayCalculation));
		stkContent.Children.Add(dayCalculationButton);

		stkContent.Children.Add(new Label
		{
			Style = FindResource<Style>("TitleLabelStyle"),
			Text = LocalizedResources.Interval,
			Margin = new Thickness(0, 16, 0, 6)
		});

		var separator = new BoxView
		{
			HeightRequest = 4,
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 20
		};
		Grid.SetColumn(separator, 1);
		separator.SetOnAppTheme(BoxView.ColorProperty, FindResource<Color>("InputLight"), FindResource<Color>("InputDark"));

		var intervalGrid = new Grid
		{
			ColumnSpacing = 8,
			ColumnDefinitions =
			{
				new ColumnDefinition(),
				new ColumnDefinition { Width = GridLength.Auto },
				new ColumnDefinition()
			}
		};
		intervalGrid.Children.Add(CreateDatePicker(0,
			nameof(SleepExcelExportViewModel.StartDate),
			nameof(SleepExcelExportViewModel.MinimumDate),
			nameof(SleepExcelExportViewModel.EndDate),
			"DateToTextConverter"));
		intervalGrid.Children.Add(separator);
		intervalGrid.Children.Add(CreateDatePicker(2,
			nameof(SleepExcelExportViewModel.EndDate),
			nameof(SleepExcelExportViewModel.StartDate),
			nameof(SleepExcelExportViewModel.MaximumDate),
			"DateFormattedConverter"));
		stkContent.Children.Add(intervalGrid);

		var optionsStack = new StackLayout { Spacing = new OnIdiom<double> { Phone = 1, Tablet = 2 } };

		var indicatorsCheckbox = new CheckboxControl { IsVisible = AppFeatures.WithExportStats };
		indicatorsCheckbox.SetValue(Frame.CornerRadiusProperty, 0f);
		indicatorsCheckbox.SetBinding(CheckboxControl.IsCheckedProperty, nameof(SleepExcelExportViewModel.WithSleepIndicators));
		indicatorsCheckbox.SetValue(CheckboxControl.TextProperty, LocalizedResources.Settings_ShowIndicators);
		optionsStack.Children.Add(indicatorsCheckbox);

		var commentsCheckbox = new CheckboxControl();
		commentsCheckbox.SetValue(Frame.CornerRadiusProperty, 0f);
		commentsCheckbox.SetBinding(CheckboxControl.IsCheckedProperty, nameof(SleepExcelExportViewModel.WithComments));
		commentsCheckbox.SetValue(CheckboxControl.TextProperty, LocalizedResources.Comments);
		optionsStack.Children.Add(commentsCheckbox);

		stkContent.Children.Add(new Border
		{
			Margin = new Thickness(0, 24, 0, 0),
			CornerRadius = FindResource<float>("ContentFrameCorners"),
			Content = optionsStack
		});

		stkContent.Children.Add(CreateStatsHeader(LocalizedResources.Sleeps, nameof(SleepExcelExportViewModel.ResetSleepStatsCommand)));
		stkContent.Children.Add(CreateSelectButton(nameof(SleepExcelExportViewModel.SelectSleepStatsCommand)));

		var sleepStatsStack = new StackLayout { Margin = new Thickness(0, 8, 0, 0), Spacing = 8 };
		BindStatsList(sleepStatsStack, nameof(SleepExcelExportViewModel.SelectedSleepStats), DeviceHelper.IsPhone);
		stkContent.Children.Add(sleepStatsStack);

		var sleepStatsWrap = new WrapLayout { Margin = new Thickness(0, 12, 0, 0) };
		sleepStatsWrap.SetValue(WrapLayout.SpacingProperty, 12d);
		BindStatsList(sleepStatsWrap, nameof(SleepExcelExportViewModel.SelectedSleepStats), DeviceHelper.IsNotPhone);
		stkContent.Children.Add(sleepStatsWrap);

		stkContent.Children.Add(CreateStatsHeader(LocalizedResources.Events, nameof(SleepExcelExportViewModel.ResetEventStatsCommand)));
		stkContent.Children.Add(CreateSelectButton(nameof(SleepExcelExportViewModel.SelectEventsStatsCommand)));

		var eventStatsStack = new StackLayout { Margin = new Thickness(0, 8, 0, 0), Spacing = 8 };
		BindStatsList(eventStatsStack, nameof(SleepExcelExportViewModel.SelectedEventStats), DeviceHelper.IsPhone);
		stkContent.Children.Add(eventStatsStack);

		var eventStatsWrap = new WrapLayout { Margin = new Thickness(0, 12, 0, 0) };
		eventStatsWrap.SetValue(WrapLayout.SpacingProperty, 12d);
		BindStatsList(eventStatsWrap, nameof(SleepExcelExportViewModel.SelectedEventStats), DeviceHelper.IsNotPhone);
		stkContent.Children.Add(eventStatsWrap);

		var scrollView = new ScrollView { Content = stkContent };
		scrollView.SetBinding(Xamarin.Forms.Layout.PaddingProperty, nameof(SleepExcelExportViewModel.LeftRightPadding), BindingMode.OneTime);
		grdRoot.Children.Add(scrollView);

		var loadingWidget = new LoadingWidget();
		Grid.SetRow(loadingWidget, 0);
		loadingWidget.SetBinding(LoadingWidget.IsRunningProperty, nameof(SleepExcelExportViewModel.IsAnimationVisible));
		grdRoot.Children.Add(loadingWidget);

		SetValue(ContentPage.ContentProperty, grdRoot);
	}

	/// <summary>
	/// The end picker uses the start date as its minimum and the start picker uses the end date as
	/// its maximum, so the chosen range can never be reversed.
	/// </summary>
	private static Border CreateDatePicker(int column, string selectedDatePath, string minimumDatePath, string maximumDatePath, string converterKey)
	{
		var dateLabel = new InputLabel();
		// The converter key differs per picker, so start and end can show text differently; a
		// missing key yields a null converter and the raw bound value.
		dateLabel.SetBinding(Label.TextProperty, new Binding(selectedDatePath,
			converter: FindResource<IValueConverter>(converterKey),
			converterParameter: I18nHelper.DayMonthFullFormat));

		var datePicker = new DatePickerControl { Padding = FindResource<Thickness>("InputLayoutPadding") };
		// TwoWay so a picked date flows back to the view model and moves the other picker's bound
		// limit.
		datePicker.SetBinding(DatePickerControl.SelectedDateProperty, selectedDatePath, BindingMode.TwoWay);
		datePicker.SetBinding(DatePickerControl.MinimumDateProperty, minimumDatePath);
		datePicker.SetBinding(DatePickerControl.MaximumDateProperty, maximumDatePath);
		datePicker.SetValue(DatePickerControl.FormatProperty, I18nHelper.DateShortFormat);
		// The label becomes the picker's visible content, so what the user reads comes from the
		// converter rather than from FormatProperty.
		datePicker.SetValue(PickerBase.ContentViewProperty, dateLabel);

		var border = new Border
		{
			CornerRadius = FindResource<float>("ContentFrameCorners"),
			Content = datePicker
		};
		// Column 0 or 2 of the interval grid; the separator takes column 1 between them.
		Grid.SetColumn(border, column);
		return border;
	}

	/// <summary>
	/// Builds a header of the form "Stats: sleeps", lowercasing only the section name, with the
	/// reset button in an auto-sized second column.
	/// </summary>
	private static Grid CreateStatsHeader(string statsName, string resetCommandPath)
	{
		var title = new Label
		{
			Style = FindResource<Style>("TitleLabelStyle"),
			VerticalOptions = LayoutOptions.End,
			FormattedText = new FormattedString
			{
				Spans =
				{
					new Span { Text = LocalizedResources.Stats },
					new Span { Text = ": " },
					new Span { Text = statsName, TextTransform = TextTransform.Lowercase }
				}
			}
		};

		var resetButton = new TransparentImageButton();
		Grid.SetColumn(resetButton, 1);
		// OneTime reads the command once from the inherited context; a later change to that
		// property is not picked up.
		resetButton.SetBinding(BorderWithTap.CommandProperty, resetCommandPath, BindingMode.OneTime);
		// Passes the whole view model as the parameter, taken from the binding context the header
		// inherits.
		resetButton.SetBinding(BorderWithTap.CommandParameterProperty, ".", BindingMode.OneTime);
		resetButton.Source = FindResource<ImageSource>("DeleteIcon");

		var header = new Grid
		{
			Margin = new Thickness(0, 24, 0, 6),
			IsVisible = AppFeatures.WithExportStats,
			ColumnDefinitions =
			{
				new ColumnDefinition(),
				new ColumnDefinition { Width = GridLength.Auto }
			}
		};
		header.Children.Add(title);
		header.Children.Add(resetButton);
		return header;
	}

	private static CustomButton CreateSelectButton(string commandPath)
	{
		var button = new CustomButton
		{
			Style = FindResource<Style>("InputButtonStyle"),
			IsVisible = AppFeatures.WithExportStats
		};
		button.SetBinding(BorderWithTap.CommandProperty, commandPath, BindingMode.OneTime);
		button.SetValue(CustomButtonBase.TextProperty, LocalizedResources.Select_Verb);
		return button;
	}

	/// <summary>
	/// Each stats list is built twice, once as a stack and once as a wrap layout; isDeviceMatching
	/// lets only the one matching the device show, and only while export stats are enabled.
	/// </summary>
	private static void BindStatsList(VisualElement list, string itemsSourcePath, bool isDeviceMatching)
	{
		list.SetBinding(BindableLayout.ItemsSourceProperty, itemsSourcePath);
		BindableLayout.SetItemTemplate(list, new DataTemplate(typeof(SelectableCellWithDelete)));
		// Both sources are plain values captured when the list is built, so the list's visibility
		// does not change for the life of the page.
		list.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
		{
			Converter = FindResource<IMultiValueConverter>("AllTrueMultiConverter"),
			Bindings =
			{
				new Binding(".", source: AppFeatures.WithExportStats),
				new Binding(".", source: isDeviceMatching)
			}
		});
	}

	/// <summary>
	/// Returns default(T) when there is no running Application or the key is missing, so callers
	/// get null styles, a zero corner radius or a default Color instead of an exception. A resource
	/// of another type throws InvalidCastException.
	/// </summary>
	private static T FindResource<T>(string key)
	{
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
		{
			// For value types this is an unboxing cast, so T must match the stored type exactly;
			// float for "ContentFrameCorners" fails if a double is stored there.
			return (T)value;
		}
		return default;
	}
}
