/*
 * Builds a day-by-day sleep diagram as a row of grid columns, one per day in the selected date
 * range, with segments filtered by event categories. The constructor sets the default range, wires
 * the base toolbar and trial controls and, when events are enabled, starts with every cached
 * category selected. The filter popup rewrites the shared category list and reloads through
 * InitAsync, which fetches segments for those categories, keeps the days inside the range and
 * rebuilds the columns and both scales. The filter icon shows whether the selection differs in
 * size from the category cache.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Features.Reports.Controls.Diagrams.Common;
using BabySleepTracker.Features.Reports.ViewModels.Diagram;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.DaysDiagram
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayDiagramRootWidget : DiagramBaseWidget
    {
        protected override int MinimumDaysCount => 2;

        protected override int MaximumDaysCount => 13;

        /// <summary>
        /// Sync ids of the categories passed to GetDiagramSegments; it stays empty when events are
        /// disabled.
        /// </summary>
        private readonly List<string> _categoriesForFilter = new();

        public DayDiagramRootWidget()
        {
            InitializeComponent();

            // The default range ends today and starts six days earlier, so it spans seven calendar
            // days.
            StartDate = NodaTimeHelper.Today.AddDays(-6);
            EndDate = NodaTimeHelper.Today;

            InitToolbar(ctrlToolbar);
            InitTrialControl(ctrlTrial);

            if (AppFeatures.WithEvents)
            {
                // Selecting every cached category at start makes UpdateFilterButton show the empty
                // filter icon.
                _categoriesForFilter.AddRange(EventCategoryRepository.Cache.Keys);
                btnFilter.Command = ShowEventsFilterCommand;

                UpdateFilterButton();
            }

            SetBinding(IsActiveProperty, new Binding(nameof(ViewModels.ReportsRootViewModel.IsDiagramWithEventsActive)));

            // Bottom padding of 16 is applied on every non-iOS platform and on iOS devices without
            // a safe area.
            if (DeviceHelper.IsIos)
            {
                if (!DependencyService.Get<IIosDependencyService>().IsDeviceWithSafeArea)
                {
                    grdContent.Padding = new Thickness(0, 0, 0, 16);
                }
            }
            else
            {
                grdContent.Padding = new Thickness(0, 0, 0, 16);
            }
        }

        private ICommand ShowEventsFilterCommand => CommandHelper.Create(OnShowEventsFilter);

        private async Task OnShowEventsFilter()
        {
            // Refills the list when it is empty, for example when the cache had no keys at
            // construction, so every category starts selected.
            if (!_categoriesForFilter.Any()) _categoriesForFilter.AddRange(EventCategoryRepository.Cache.Keys);

            MultiSelectionPopupConfig config = new(LocalizedResources.Event_Categories)
            {
                CellTemplate = new DataTemplate(typeof(SelectableCellWithColor))
            };

            // One popup item per cached category, pre-selected when its sync id is already in the
            // filter list.
            foreach ((string syncId, var category) in EventCategoryRepository.Cache)
                config.Items.Add(new SelectableCellWithColorItem(new SelectableCellWithColorDto(category))
                {
                    IsSelected = _categoriesForFilter.Any(id => id == syncId)
                });

            var popupResult = await PopupManager.ShowPopupAsync<SelectableReadonlyCollection>(new MultiSelectionPopup(config));

            if (popupResult.IsConfirmed)
            {
                var result = popupResult.Result;
                // A null or empty confirmed selection falls back to all cached keys rather than an
                // empty filter.
                IEnumerable<string> selectedCategories = result is not null && result.Any() ? result.OfType<SelectableCellWithColorItem>().Select(x => x.SyncId).ToArray() : EventCategoryRepository.Cache.Keys;

                _categoriesForFilter.Clear();
                _categoriesForFilter.AddRange(selectedCategories);

                UpdateFilterButton();

                // Reloads only on confirm; a cancelled popup leaves the filter and the diagram
                // unchanged.
                await InitAsync();
            }
        }

        protected override async Task InitAsync()
        {
            if (IsFreeVersion) return;
            // A call that arrives while a load is running returns at once and is not queued.
            if (IsInProgress) return;

            IsInProgress = true;

            // Keeps only the entries whose date key DateHelper.In places between StartDate and
            // EndDate.
            var diagramData = (await GetDiagramSegments(_categoriesForFilter.ToArray()))
                .Where(kvp => DateHelper.In(StartDate, EndDate, kvp.Key, true))
                .Select(x => x.Value).ToArray();

            // Old columns and day widgets are cleared first, otherwise the new days would stack
            // onto them.
            grdDiagram.Children.Clear();
            grdDiagram.ColumnDefinitions.Clear();

            // Both scales get the same day count as the grid, so they line up with its columns.
            ctrlScaleLeft.DayCount = diagramData.Length;
            ctrlScaleRight.DayCount = diagramData.Length;

            FillSegments(diagramData);

            LastUpdate = NodaTimeHelper.Now;

            IsInProgress = false;
        }

        private void FillSegments(IReadOnlyList<SleepDayDiagramSegmentsCollection> diagramData)
        {
            for (var i = 0; i < diagramData.Count; i++)
            {
                // Each day widget also receives the total count, which is 7 for the default range.
                DayDiagramDayWidget widget = new(diagramData[i], diagramData.Count);

                grdDiagram.ColumnDefinitions.Add(new ColumnDefinition());
                widget.Column(i);
                grdDiagram.Children.Add(widget);
            }
        }

        private void UpdateFilterButton()
        {
            // Only the counts are compared, so a smaller selection switches to the accent-tinted
            // filter icon.
            if (_categoriesForFilter.Count != EventCategoryRepository.Cache.Count)
            {
                imgFilter.Source = Icons.FilterIcon;
                imgFilter.SetAppThemeColor(TintedImage.TintColorProperty, Colors.AccentLight, Colors.AccentDark);
            }
            else
            {
                imgFilter.Source = Icons.FilterEmptyIcon;
                imgFilter.SetAppThemeColor(TintedImage.TintColorProperty, Colors.PrimaryTextLight, Colors.PrimaryTextDark);
            }
        }
    }
}
