/*
 * Hosts the reports screen and keeps its embedded report views in step with the view model and the
 * selected child. While the page is visible, it listens for child-selection messages and for two
 * view-model events. Each refresh resets the loaded diagram and chart views and re-runs the
 * appearing logic of the chart and summary controls. The toolbar is rebuilt from the view model's
 * settings flag at construction and whenever the view model raises its toolbar event.
 * Subscriptions added in OnAppearing are removed in OnDisappearing, so event-driven refreshes
 * happen only between those two calls.
 */
using System;
using BabySleepTracker.Areas.Reports.Controls.Chart;
using BabySleepTracker.Areas.Reports.Controls.Diagram;
using BabySleepTracker.Areas.Reports.Controls.DiagramWithEvents;
using BabySleepTracker.Areas.Reports.Controls.SleepWakeRelation;
using BabySleepTracker.Areas.Reports.Controls.Summary;
using BabySleepTracker.Areas.Reports.Controls.Tags;
using BabySleepTracker.Areas.Reports.ViewModels;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Models.Messages.Children;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Pages
{
    public partial class ReportsRootPage : PageWithBanner
    {
        protected override void OnAppearing()
        {
            EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);

            ((ReportsRootViewModel) BindingContext).NeedRefreshControlsEvent += OnNeedRefreshControls;
            ((ReportsRootViewModel) BindingContext).UpdateToolbarEvent += UpdateToolbar;

            // Forces one refresh on every appearance, because changes made while the page was
            // hidden raised no handler here.
            OnNeedRefreshControls(this, EventArgs.Empty);

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Removes exactly the handlers attached in OnAppearing; without this, each later
            // appearance would attach another copy and every event would refresh several times.
            EventAggregator.Unsubscribe<ChildSelectionFromAvatarMessage>(this);
            ((ReportsRootViewModel) BindingContext).NeedRefreshControlsEvent -= OnNeedRefreshControls;
            ((ReportsRootViewModel) BindingContext).UpdateToolbarEvent -= UpdateToolbar;

            base.OnDisappearing();
        }

        public ReportsRootPage()
        {
            InitializeComponent();

            Shell.SetTitleView(this, new ChildAvatarWidget());

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 3);

            // Builds the initial toolbar, so BindingContext must already hold a
            // ReportsRootViewModel here or the cast inside UpdateToolbar throws.
            UpdateToolbar(null, EventArgs.Empty);

        }

        private void OnNeedRefreshControls(object sender, EventArgs e)
        {
            // Only containers reporting IsLoaded are touched, and the as-casts skip any container
            // whose Content is not the expected view type.
            if (ctrlDiagramContainer.IsLoaded)
            {
                (ctrlDiagramContainer?.Content as DiagramView)?.ResetLastUpdate();
            }

            if (ctrlDiagramEventsContainer.IsLoaded)
            {
                (ctrlDiagramEventsContainer?.Content as DiagramWithEventsView)?.ResetLastUpdate();
            }

            if (ctrlDiagramMonthContainer.IsLoaded)
            {
                (ctrlDiagramMonthContainer?.Content as RelationDiagramView)?.ResetLastUpdate();
            }

            // The chart gets OnAppearing before ResetLastUpdate, while the summary below gets only
            // OnAppearing.
            if (ctrlChartContainer.IsLoaded)
            {
                (ctrlChartContainer?.Content as ChartRootControl)?.OnAppearing();

                (ctrlChartContainer?.Content as ChartRootControl)?.ResetLastUpdate();
            }

            if (ctrlSummaryContainer.IsLoaded)
            {
                (ctrlSummaryContainer?.Content as SummaryControl)?.OnAppearing();
            }
        }

        /// <summary>
        /// Runs the same steps as OnNeedRefreshControls when a ChildSelectionFromAvatarMessage
        /// arrives, so a change to one sequence should be mirrored in the other.
        /// </summary>
        private void OnChildChanged()
        {
            if (ctrlDiagramContainer.IsLoaded)
            {
                (ctrlDiagramContainer?.Content as DiagramView)?.ResetLastUpdate();
            }

            if (ctrlDiagramEventsContainer.IsLoaded)
            {
                (ctrlDiagramEventsContainer?.Content as DiagramWithEventsView)?.ResetLastUpdate();
            }

            if (ctrlDiagramMonthContainer.IsLoaded)
            {
                (ctrlDiagramMonthContainer?.Content as RelationDiagramView)?.ResetLastUpdate();
            }

            if (ctrlChartContainer.IsLoaded)
            {
                (ctrlChartContainer?.Content as ChartRootControl)?.OnAppearing();

                (ctrlChartContainer?.Content as ChartRootControl)?.ResetLastUpdate();
            }

            if (ctrlSummaryContainer.IsLoaded)
            {
                (ctrlSummaryContainer?.Content as SummaryControl)?.OnAppearing();
            }
        }

        private void UpdateToolbar(object sender, EventArgs e)
        {
            // Clearing first keeps repeated calls from stacking duplicate settings items, and when
            // IsSettingsVisible is false the toolbar ends up empty.
            ToolbarItems.Clear();

            var viewModel = (ReportsRootViewModel) BindingContext;

            if (viewModel.IsSettingsVisible)
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    IconImageSource = Icons.SettingsMenuIcon,
                    Command = viewModel.GoToStatsSettingsCommand
                });
            }

        }
    }
}
