/*
 * Loads advisers from the repository and filters them by the selected language and by their
 * optional start and end dates. It wraps each adviser in a tappable cell item and publishes the
 * result as Items. On phones each row holds one adviser, and on other devices each row holds a
 * pair. A tap stores the chosen adviser for the details route and then navigates there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Repositories.Advisers;
using XamarinForms.Core.Extensions;
using BabySleepTracker.Areas.Adviser.AdviserList.ViewModels.Items;
using BabySleepTracker.Areas.Adviser.Detail;
using BabySleepTracker.Infrastructure.Settings;
using Xamarin.Core.Helpers;
using Xamarin.Data.Extensions;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.Infrastructure.Navigation;
using XamarinForms.Core.ViewModels;
using XamarinForms.Core.ViewModels.Items.Base;

namespace BabySleepTracker.Areas.Adviser.AdviserList.ViewModels
{
    public sealed class AdviserListViewModel : ViewModelBase
    {
        private readonly IAdvisersRepository _adviserDataFacade;

        private ObservableCollection<CellItemBase> _items = new ObservableCollection<CellItemBase>();
        
        public override async Task OnAppearingAsync (IDictionary<string, object> navParameters)
        {
            // Data loads on the first appearance, and again whenever the navigation parameters
            // carry NeedRefreshDataKey.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                // The flag is set before the await, so a second appearance while loading is still
                // running does not start another load.
                IsInitCompleted = true;

                ShowAnimation();
                await InitAsync();
                HideAnimation();
            }
        }
        
        #region Init

        public AdviserListViewModel ()
        {
            _adviserDataFacade = DependencyContainer.Current.Resolve<IAdvisersRepository>();
        }

        #endregion
        
        #region Commands

        /// <summary>
        /// The property is expression-bodied, so each read builds a new command and each cell item
        /// gets its own instance.
        /// </summary>
        private ICommand GoToDetailCommand =>
            CommandHelper.Create<AdviserCellItem>(OnGoToDetail);

        #endregion

        #region Methods

        private async Task OnGoToDetail (AdviserCellItem item)
        {
            if (item is null)
            {
                return;
            }
        
            if (InputTransparent)
            {
                return;
            }
        
            ShowAnimation();
            
            // The adviser is stored for the route before navigating, so the details page can read
            // it under AdviserKey once it opens.
            NavigationHelper.Add("AdviserDetailsPage", AdviserDetailsPage.AdviserKey, item.InnerItem);
            await Shell.Current.GoToAsync("AdviserDetailsPage");
        
            HideAnimation();
        }

        #endregion
        
        #region Properties

        public ObservableCollection<CellItemBase> Items
        {
            get => _items;
            private set => SetProperty (ref _items, value);
        }

        #endregion

        #region Private methods

        private async Task InitAsync ()
        {
            // The repository call runs on a worker thread. An adviser with both dates is shown
            // only if DateHelper.IsIntersected accepts now. With only Start, it is shown once
            // Start has passed. With only End, it is shown until End. With neither date, it is
            // always shown.
            var advisersDto = (await Task.Run(() => _adviserDataFacade.All()))
                .Where(x => x.Languages.Contains(LanguageSettings.SelectedLanguage))
                .Where(x => x.Start.HasValue && x.End.HasValue
                    ? DateHelper.IsIntersected(x.Start.Value, x.End.Value, DateTime.Now)
                    : x.Start.HasValue
                        ? x.Start.Value < DateTime.Now
                        : x.End.HasValue
                            ? DateTime.Now < x.End.Value
                            : true
                )
                .Select(x => new AdviserCellItem(x) { TapCommand = GoToDetailCommand }).ToArray();

            if (DeviceHelper.IsPhone)
            {
                Items = new ObservableCollection<CellItemBase>(advisersDto);
            }
            else
            {
                var doulbeItems = new List<AdviserDoubleCellItem>();
                
                // Advisers are grouped two to a row. For five advisers the pairs are (0,1), (2,3)
                // and (4,null).
                for (int i = 0; i < advisersDto.Length; i += 2)
                {
                    var left = advisersDto[i];
                    // ElementAtOrDefault returns null past the end of the array, so with an odd
                    // count the last row has no right cell.
                    var right = advisersDto.ElementAtOrDefault(i + 1);
                    doulbeItems.Add(new AdviserDoubleCellItem(left, right));
                }
                
                Items = new ObservableCollection<CellItemBase>(doulbeItems);
            }
        }

        #endregion
    }
}
