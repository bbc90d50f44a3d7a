/*
 * Lists sleep consultants for the selected language as tappable cells: one per row on phones and
 * two per row on other devices. OnAppearingAsync builds the list on the first appearance or when a
 * refresh key is passed. A tap stores the chosen adviser for the details page and then navigates
 * to it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks ;
using BabySleepTracker.Features.Advisers.Detail;
using BabySleepTracker.Features.Advisers.Infrastructure;
using BabySleepTracker.Features.Advisers.List.ViewModels.Items;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Adviser;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Advisers.List.ViewModels
{
    public sealed class AdviserListViewModel : ViewModelBase
    {
        public override Task OnAppearingAsync( IDictionary<string, object> navParameters )
        {
            // IsInitCompleted is set before the build, and InitAsync runs synchronously, so the
            // show and hide animation calls wrap the whole rebuild.
            if ( !IsInitCompleted || navParameters.ContainsKey(ViewModelBase.NeedRefreshDataKey) )
            {
                IsInitCompleted = true ;
                ShowAnimation() ;
                InitAsync() ;
                HideAnimation() ;
            }

            return base.OnAppearingAsync(navParameters) ;
        }
        
        #region Делегаты

        /// <summary>
        /// A new command is created on every read; InitAsync reads it once per adviser, so each
        /// cell gets its own instance.
        /// </summary>
        private ICommand GoToDetailCommand => CommandHelper.Create<AdviserCellItem>(OnGoToDetail) ;

        private async Task OnGoToDetail( AdviserCellItem item )
        {
            if ( item == null ) return ;

            if ( InputTransparent ) return ;

            ShowAnimation() ;

            // The adviser is registered for the details page under its AdviserKey before
            // navigation, so the page can read it when it opens.
            NavigationHelper.Add(nameof(AdviserDetailsPage), AdviserDetailsPage.AdviserKey, item.InnerItem) ;
            await Shell.Current.GoToAsync(nameof(AdviserDetailsPage)) ;

            HideAnimation() ;
        }

        #endregion

        #region Свойства

        private ObservableCollection<CellItemBase> _items = new() ;

        public ObservableCollection<CellItemBase> Items
        {
            get => _items ;
            private set => SetProperty(ref _items, value) ;
        }

        #endregion

        private void InitAsync()
        {
            var allAdvisers = AdvisersHelper.GetAllAdvisers(LanguagePreferences.SelectedLanguage)
                                            .Select(x => new AdviserCellItem(x)
                                                         {
                                                             TapCommand = GoToDetailCommand
                                                         })
                                            .ToArray() ;

            if ( DeviceHelper.IsPhone )
            {
                Items = new ObservableCollection<CellItemBase>(allAdvisers) ;
            }
            else
            {
                var doubleCells = new List<AdviserDoubleCellItem>() ;

                // With five advisers the loop visits 0, 2 and 4 and makes three pairs; the last
                // pair has a null right cell because ElementAtOrDefault returns null past the end.
                for ( var i = 0 ; i < allAdvisers.Length ; i += 2 ) // Сразу же шагаем дважды
                {
                    var left  = allAdvisers[i] ;
                    var right = allAdvisers.ElementAtOrDefault(i + 1) ; // Самая последняя ячейка может быть без пары

                    doubleCells.Add(new AdviserDoubleCellItem(left, right)) ;
                }

                Items = new ObservableCollection<CellItemBase>(doubleCells) ;
            }
        }
    }
}
