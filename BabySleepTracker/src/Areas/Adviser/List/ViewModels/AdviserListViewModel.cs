/*
 * Shows the advisers that match the selected language and whose optional start and end dates cover
 * the current moment, as a list of tappable cells. Data is loaded on a thread-pool thread on first
 * appearance, or again when the navigation parameters carry NeedRefreshDataKey, and then replaces
 * Items. Phones get one cell per row; other devices get rows of two. Tapping a cell stores its
 * adviser under AdviserDetailsPage.AdviserKey and then navigates to the detail page.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Adviser.Detail;
using BabySleepTracker.Areas.Adviser.List.ViewModels.Items;
using BabySleepTracker.Data.Repositories.Advisers;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Settings;

namespace BabySleepTracker.Areas.Adviser.List.ViewModels
{
    public sealed class AdviserListViewModel : ViewModelBase
    {
        private readonly IAdvisersRepository _adviserDataFacade;
        
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Because of short-circuiting, navParameters is read only after the first load. The
            // flag is set before the await, so another appearance during loading starts no second
            // load unless it carries the refresh key.
            if (IsInitCompleted == false || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                IsInitCompleted = true;

                ShowAnimation();

                await InitAsync();

                HideAnimation();
            }
        }

        private ObservableCollection<CellItemBase> _items = new ObservableCollection<CellItemBase>();

        public AdviserListViewModel()
        {
            _adviserDataFacade = DependencyContainer.Current.Resolve<IAdvisersRepository>();
        }
        
        /// <summary>
        /// The getter calls CommandHelper.Create on every read, so each cell built in InitAsync
        /// receives its own command instance.
        /// </summary>
        private ICommand GoToDetailCommand => CommandHelper.Create<AdviserCellItem>(OnGoToDetail);

        private async Task OnGoToDetail(AdviserCellItem item)
        {
            if (item == null) return;
            if (InputTransparent) return;
            
            ShowAnimation();

            // The adviser is registered for the detail page before navigation starts.
            NavigationHelper.Add(nameof(AdviserDetailsPage), AdviserDetailsPage.AdviserKey, item.InnerItem);
            await Shell.Current.GoToAsync(nameof(AdviserDetailsPage));
            
            HideAnimation();
        }

        public ObservableCollection<CellItemBase> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }

        private async Task InitAsync()
        {
            var cells = (await Task.Run(() => _adviserDataFacade.All()))
                .Where(x => x.Languages.Contains(LanguageSettings.SelectedLanguage))
                .Where(x =>
                {
                    // An adviser with only a start is shown once that start is strictly in the
                    // past, one with only an end until that end, and one with neither bound
                    // always; with both bounds, DateHelper.IsIntersected decides.
                    if (x.Start.HasValue && x.End.HasValue) return DateHelper.IsIntersected(x.Start.Value, x.End.Value, NodaTimeHelper.Now);
                    if (x.Start.HasValue) return x.Start.Value < NodaTimeHelper.Now;
                    if (x.End.HasValue) return NodaTimeHelper.Now < x.End.Value;

                    return true;
                })
                .Select(x => new AdviserCellItem(x)
                {
                    TapCommand = GoToDetailCommand
                })
                .ToArray();

            if (DeviceHelper.IsPhone)
            {
                Items = new ObservableCollection<CellItemBase>(cells);
            }
            else
            {
                var result = new List<AdviserDoubleCellItem>();

                // Cells are paired in order, so five cells give rows (0,1), (2,3) and (4,null),
                // because ElementAtOrDefault returns null past the end; no cells give an empty
                // collection.
                for (var i = 0; i < cells.Length; i += 2)
                {
                    var left = cells[i];
                    var right = cells.ElementAtOrDefault(i + 1);
                    result.Add(new AdviserDoubleCellItem(left, right));
                }

                Items = new ObservableCollection<CellItemBase>(result);
            }
        }
    }
}
