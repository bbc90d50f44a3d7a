/*
 * Hosts the reports screen's diagram, chart and summary containers and keeps them in step with the
 * view model and the selected child. While the page is visible it listens for child-selection
 * messages and for the view model's refresh and toolbar events. On each refresh it tells whichever
 * widgets are loaded to reset their last update or run their appearing logic. Subscriptions made
 * in OnAppearing are removed in OnDisappearing, so handlers do not pile up across visits.
 */
using System;
using BabySleepTracker.Features.Reports.ViewModels;
using BabySleepTracker.Infrastructure.Controls;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Reports.Pages
{
	public partial class ReportsRootPage : PageWithBanner
    {
        protected override void OnAppearing ()
        {
	        EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
	        ((ReportsRootViewModel)BindingContext).NeedRefreshControlsEvent += OnNeedRefreshControls;
	        ((ReportsRootViewModel)BindingContext).UpdateToolbarEvent += UpdateToolbar;
	        // Forces one refresh on every appearance, because changes made while the page was
	        // hidden raised no handled events.
	        OnNeedRefreshControls(this, EventArgs.Empty);
	        base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
	        EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
	        ((ReportsRootViewModel)BindingContext).NeedRefreshControlsEvent -= OnNeedRefreshControls;
	        ((ReportsRootViewModel)BindingContext).UpdateToolbarEvent -= UpdateToolbar;
	        base.OnDisappearing();
        }

        public ReportsRootPage()
		{
			InitializeComponent();
			// The title bar shows the child avatar widget instead of a text title.
			Shell.SetTitleView(this, new ChildAvatarWidget());
			
            if (DeviceHelper.IsIos)
                this.CreateBackButton();

			LocateBanner(grdRoot, 3);

			// BindingContext must already be a ReportsRootViewModel after InitializeComponent, or
			// the cast inside UpdateToolbar throws; later toolbar changes arrive through
			// UpdateToolbarEvent.
			UpdateToolbar(null, EventArgs.Empty);
		}

        /// <summary>
        /// Each container is touched only when loaded, and the as-casts with ?. skip content of any
        /// other type, so unloaded tabs are left alone.
        /// </summary>
        private void OnNeedRefreshControls(object sender, EventArgs e)
        {
	        if (ctrlDiagramContainer.IsLoaded)
		        (ctrlDiagramContainer.Content as Controls.Diagrams.HoursDiagram.HoursDiagramRootWidget)?.ResetLastUpdate();

	        if (ctrlDiagramEventsContainer.IsLoaded)
		        (ctrlDiagramEventsContainer.Content as Controls.Diagrams.DaysDiagram.DayDiagramRootWidget)?.ResetLastUpdate();

	        if (ctrlDiagramMonthContainer.IsLoaded)
		        (ctrlDiagramMonthContainer.Content as Controls.SleepWakeRelation.RelationDiagramView)?.ResetLastUpdate();

	        if (ctrlChartContainer.IsLoaded)
	        {
		        // The chart gets OnAppearing before ResetLastUpdate, while the three diagrams only
		        // reset and the summary only reappears.
		        if (ctrlChartContainer.Content is Controls.Chart.ChartRootControl view)
		        {
			        view.OnAppearing();
			        view.ResetLastUpdate();
		        }
	        }

	        if (ctrlSummaryContainer.IsLoaded)
		        (ctrlSummaryContainer.Content as Controls.Summary.SummaryControl)?.OnAppearing();
        }

        /// <summary>
        /// Same work as OnNeedRefreshControls, in the parameterless form the aggregator callback
        /// uses.
        /// </summary>
        private void OnChildChanged()
        {
	        if (ctrlDiagramContainer.IsLoaded)
		        (ctrlDiagramContainer.Content as Controls.Diagrams.HoursDiagram.HoursDiagramRootWidget)?.ResetLastUpdate();

	        if (ctrlDiagramEventsContainer.IsLoaded)
		        (ctrlDiagramEventsContainer.Content as Controls.Diagrams.DaysDiagram.DayDiagramRootWidget)?.ResetLastUpdate();

	        if (ctrlDiagramMonthContainer.IsLoaded)
		        (ctrlDiagramMonthContainer.Content as Controls.SleepWakeRelation.RelationDiagramView)?.ResetLastUpdate();

	        if (ctrlChartContainer.IsLoaded)
	        {
		        if (ctrlChartContainer.Content is Controls.Chart.ChartRootControl view)
		        {
			        view.OnAppearing();
			        view.ResetLastUpdate();
		        }
	        }

	        if (ctrlSummaryContainer.IsLoaded)
		        (ctrlSummaryContainer.Content as Controls.Summary.SummaryControl)?.OnAppearing();
        }

        private void UpdateToolbar(object sender, EventArgs e)
		{
            // Cleared first so repeated calls never add a second settings item.
            ToolbarItems.Clear();
            var viewModel = (ReportsRootViewModel)BindingContext;

            // When settings are hidden the toolbar stays empty.
            if (viewModel.IsSettingsVisible)
            {
                ToolbarItems.Add(new ToolbarItem()
                {
                    IconImageSource = Icons.SettingsMenuIcon,
                    Command = viewModel.GoToStatsSettingsCommand
                });
            }
        }
    }
}
