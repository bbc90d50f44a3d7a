/*
 * Builds a multi-day sleep-hours chart. The constructor sets a default range, wires the toolbar
 * and trial control, binds activity to the view model and pads the top grid. InitAsync filters
 * diagram segments to the range, rebuilds the content grid and adds one day widget per column.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BabySleepTracker.Features.Reports.Controls.Diagrams.Common;
using BabySleepTracker.Features.Reports.ViewModels.Diagram;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.PlatformServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.HoursDiagram
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class HoursDiagramRootWidget : DiagramBaseWidget
	{
		protected override int MinimumDaysCount => 2;

		protected override int MaximumDaysCount => 13;

		public HoursDiagramRootWidget()
		{
			InitializeComponent();

			// Default range runs from six days before today through today.
			StartDate = NodaTimeHelper.Today.AddDays(-6);
			EndDate = NodaTimeHelper.Today;

			InitToolbar(toolbar);
			InitTrialControl(ctrlTrial);

			SetBinding(IsActiveProperty, new Binding("IsDiagramActive"));

			// Bottom padding of 16 applies on non-iOS platforms and on iOS devices without a safe
			// area.
			if (DeviceHelper.IsIos)
			{
				if (DependencyService.Get<IIosDependencyService>().IsDeviceWithSafeArea == false)
				{
					grdTop.Padding = new Thickness(0, 0, 0, 16);
				}
			}
			else
			{
				grdTop.Padding = new Thickness(0, 0, 0, 16);
			}
		}

		protected override async Task InitAsync()
		{
			if (IsFreeVersion)
			{
				return;
			}
			// Skips a call while a previous run is still building.
			if (IsInProgress)
			{
				return;
			}

			IsInProgress = true;

			// Keeps only entries whose key date DateHelper.In places within StartDate–EndDate.
			SleepDayDiagramSegmentsCollection[] segmentsDataCollection =
				(await GetDiagramSegments()).Where(kvp => DateHelper.In(StartDate, EndDate, kvp.Key))
					.Select(x => x.Value).ToArray();

			// Clearing first stops widgets from a previous run stacking up.
			grdContent.Children.Clear();
			grdContent.ColumnDefinitions.Clear();

			// Both scales get the number of days actually found, which can be fewer than the
			// selected range.
			ctrlScaleLeft.DayCount = segmentsDataCollection.Length;
			ctrlScaleRight.DayCount = segmentsDataCollection.Length;

			FillDiagram(grdContent, segmentsDataCollection);

			LastUpdate = NodaTimeHelper.Now;
			IsInProgress = false;
		}

		private static void FillDiagram(Grid grd, SleepDayDiagramSegmentsCollection[] segmentsDataCollection)
		{
			// Day i goes to column i, so seven days fill columns 0–6.
			for (int i = 0; i < segmentsDataCollection.Length; i++)
			{
				HoursDiagramDayWidget ctrl = new HoursDiagramDayWidget(segmentsDataCollection[i], segmentsDataCollection.Length);
				Grid.SetColumn(ctrl, i);
				grd.Children.Add(ctrl);
			}
		}
	}
}
