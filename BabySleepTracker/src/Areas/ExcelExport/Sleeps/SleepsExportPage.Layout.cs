/*
 * Builds the sleep export screen in code and binds every control by property name to
 * SleepsExportViewModel members on the page's binding context. Date pickers, two option switches
 * and two statistics sections stack inside a scroll view, with the export button in a fixed row
 * beneath it. Two-way bindings send the chosen dates, switch states and animation flag back to the
 * view model. Reset, select and export actions reach the view model only through bound commands.
 */
using NodaTime;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Areas.ExcelExport.Sleeps
{
	public partial class SleepsExportPage : PageWithBanner
	{
		public SleepsExportPage() : base("Excel Export - Sleep", true)
		{
			// The controls are created before any binding context exists, and their bindings
			// resolve once the page's binding context is set.
			BuildLayout();
		}

		private void BuildLayout()
		{
			var content = new StackLayout();
			// The button at the bottom binds the same padding, so the form and the button keep
			// matching side margins.
			content.SetBinding(Layout.PaddingProperty, nameof(SleepsExportViewModel.LeftRightPadding));

			var startDatePicker = new DatePicker();
			startDatePicker.SetBinding(DatePicker.DateProperty, nameof(SleepsExportViewModel.StartDate), BindingMode.TwoWay);
			startDatePicker.SetBinding(DatePicker.MinimumDateProperty, nameof(SleepsExportViewModel.MinimumDate));
			// The start date's maximum follows EndDate and the end date's minimum follows
			// StartDate, so neither picker can move past the other and the range cannot invert.
			startDatePicker.SetBinding(DatePicker.MaximumDateProperty, nameof(SleepsExportViewModel.EndDate));

			var startSpan = new Span();
			// The "d" format gives the current culture's short date pattern, without a time part.
			startSpan.SetBinding(Span.TextProperty, nameof(SleepsExportViewModel.StartDate), stringFormat: "{0:d}");
			var endSpan = new Span();
			endSpan.SetBinding(Span.TextProperty, nameof(SleepsExportViewModel.EndDate), stringFormat: "{0:d}");
			var rangeLabel = new Label
			{
				FormattedText = new FormattedString
				{
					Spans = { startSpan, new Span { Text = " - " }, endSpan }
				}
			};

			var endDatePicker = new DatePicker();
			endDatePicker.SetBinding(DatePicker.MinimumDateProperty, nameof(SleepsExportViewModel.StartDate));
			endDatePicker.SetBinding(DatePicker.MaximumDateProperty, nameof(SleepsExportViewModel.MaximumDate));
			endDatePicker.SetBinding(DatePicker.DateProperty, nameof(SleepsExportViewModel.EndDate), BindingMode.TwoWay);

			var sleepIndicatorsSwitch = new Switch();
			sleepIndicatorsSwitch.SetBinding(Switch.IsToggledProperty, nameof(SleepsExportViewModel.WithSleepIndicators), BindingMode.TwoWay);

			var commentsSwitch = new Switch();
			commentsSwitch.SetBinding(Switch.IsToggledProperty, nameof(SleepsExportViewModel.WithComments), BindingMode.TwoWay);

			content.Children.Add(new Label { Text = "Start date" });
			content.Children.Add(startDatePicker);
			content.Children.Add(rangeLabel);
			content.Children.Add(new Label { Text = "End date" });
			content.Children.Add(endDatePicker);
			content.Children.Add(CreateOptionRow("Sleep indicators", sleepIndicatorsSwitch));
			content.Children.Add(CreateOptionRow("Comments", commentsSwitch));
			content.Children.Add(CreateStatsSection(
				"Sleep statistics",
				nameof(SleepsExportViewModel.ResetSleepStatsCommand),
				nameof(SleepsExportViewModel.SelectSleepStatsCommand),
				nameof(SleepsExportViewModel.SelectedSleepStats)));
			content.Children.Add(CreateStatsSection(
				"Event statistics",
				nameof(SleepsExportViewModel.ResetEventStatsCommand),
				nameof(SleepsExportViewModel.SelectEventsStatsCommand),
				nameof(SleepsExportViewModel.SelectedEventStats)));

			// btnAction and grdRoot are fields of the page, so they stay reachable after layout.
			btnAction = new BottomButtonControl();
			btnAction.SetBinding(Layout.PaddingProperty, nameof(SleepsExportViewModel.LeftRightPadding));
			btnAction.SetBinding(BottomButtonControl.CommandProperty, nameof(SleepsExportViewModel.ExportCommand));
			// TwoWay lets the button and the view model both change the animation flag, so
			// progress shows while an export runs.
			btnAction.SetBinding(BottomButtonControl.IsAnimationVisibleProperty, nameof(SleepsExportViewModel.IsAnimationVisible), BindingMode.TwoWay);

			// The star row takes all height left after the auto row is sized to the button, so the
			// button stays pinned below the scrolling form.
			grdRoot = new Grid
			{
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = GridLength.Auto }
				}
			};
			grdRoot.Children.Add(new ScrollView { Content = content }, 0, 0);
			grdRoot.Children.Add(btnAction, 0, 1);

			Content = grdRoot;
		}

		/// <summary>
		/// The label fills and expands, which pushes the switch to the row's right edge.
		/// </summary>
		private static View CreateOptionRow(string title, Switch toggle)
		{
			return new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					new Label { Text = title, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center },
					toggle
				}
			};
		}

		/// <summary>
		/// The sleep and event sections share this builder; the three paths choose which view model
		/// command and collection members each section binds.
		/// </summary>
		private static View CreateStatsSection(string title, string resetCommandPath, string selectCommandPath, string selectedStatsPath)
		{
			var resetButton = new Button { Text = "Reset" };
			resetButton.SetBinding(Button.CommandProperty, resetCommandPath);

			var selectButton = new Button { Text = "Select" };
			// "." passes the whole binding context to the select command as its parameter.
			selectButton.SetBinding(Button.CommandParameterProperty, ".");
			selectButton.SetBinding(Button.CommandProperty, selectCommandPath);

			var selectedStats = new CollectionView
			{
				ItemTemplate = new DataTemplate(() =>
				{
					var label = new Label();
					// "." binds each item itself, so a label shows the item's string form.
					label.SetBinding(Label.TextProperty, ".");
					return label;
				})
			};
			selectedStats.SetBinding(ItemsView.ItemsSourceProperty, selectedStatsPath);
			// The trigger matches only null, so the list is hidden while the collection is null
			// and shown again once any collection is set, even an empty one.
			selectedStats.Triggers.Add(new DataTrigger(typeof(CollectionView))
			{
				Binding = new Binding(selectedStatsPath),
				Value = null,
				Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
			});

			return new StackLayout
			{
				Children =
				{
					new Label { Text = title },
					new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						Children = { resetButton, selectButton }
					},
					selectedStats
				}
			};
		}
	}
}
