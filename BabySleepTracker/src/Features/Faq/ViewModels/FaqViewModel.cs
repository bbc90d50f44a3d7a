/*
 * Builds the FAQ list from release notes, keeping only notes that match the current publish store
 * and the selected language. Tapping an entry shows its text in a popup, or asks before opening
 * its link in the browser. OnAppearingAsync runs Init on the first appearance, and again whenever
 * the navigation parameters carry NeedRefreshDataKey. Init wraps each kept note in a FaqCellItem,
 * gives every cell the tap command, and replaces Items with a new collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Faq.Infrastructure;
using BabySleepTracker.Features.Faq.ViewModels.Items;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Db.ReleaseNotes;
using BabySleepTracker.Resources;
using Xamarin.Essentials;

namespace BabySleepTracker.Features.Faq.ViewModels
{
    public sealed class FaqViewModel : ViewModelBase
    {
        #region Public
        
        /// <summary>
        /// Starts empty so bindings see a non-null collection before Init has run.
        /// </summary>
        ObservableCollection<FaqCellItem> _items = new ObservableCollection<FaqCellItem>();
        
        public FaqViewModel()
        {
        }

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Short-circuit order matters: on the first appearance ContainsKey is never evaluated,
            // so navParameters is only read once IsInitCompleted is true.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                ShowAnimation();
                
                Init();

                HideAnimation();

                IsInitCompleted = true;
            }
            
            return base.OnAppearingAsync(navParameters);
        }
        #endregion

        #region Commands
        
        /// <summary>
        /// Expression-bodied, so each read builds a new command; Init reads it once per cell.
        /// </summary>
        private ICommand ShowInfoPopupCommand =>
            CommandHelper.Create<FaqCellItem>(OnShowInfo);
        
        #endregion

        #region Private

        private async Task OnShowInfo(FaqCellItem item)
        {
            // A tap that arrives while InputTransparent is set is dropped without showing
            // anything.
            if(InputTransparent)
                return;
            
            ShowAnimation();

            // Content types other than Text and Link only show and hide the animation.
            if (item.InnerItem.ContentType == ReleaseNoteContentTypeEnum.Text)
            {
                await PopupManager.ShowInformationAsync(item.InnerItem.Title, item.InnerItem.Detail);
            }
            else if (item.InnerItem.ContentType == ReleaseNoteContentTypeEnum.Link)
            {
                var result = await
                    PopupManager.ShowConfirmationAsync(LocalizedResources.GoToUrl, item.InnerItem.Url);

                // The browser opens only when the user confirms the popup.
                if (result)
                    await Browser.OpenAsync(item.InnerItem.Url);
            }

            HideAnimation();
        }

        public ObservableCollection<FaqCellItem> Items
        {
            get => _items;
            private set => SetProperty(ref _items, value);
        }
        #endregion

        private void Init()
        {
            // The store is compared as its enum name string, which is what CheckPlatform receives.
            var platform = AppPreferences.StoreForPublish.ToString();
            var language = LanguagePreferences.SelectedLanguage;
            
            var releaseNotes = ReleaseNotesHelper.GetAllReleaseNotes();

            var viewModels = new List<FaqCellItem>();
            
            // A note is kept only when both the platform check and the culture check pass.
            foreach (var keyValuePair in releaseNotes.Where(x => x.CheckPlatform(platform) && x.CheckCulture(language)))
            {
                var viewModel = new FaqCellItem(keyValuePair)
                    { TapCommand = ShowInfoPopupCommand };
                
                viewModels.Add(viewModel);
            }
            
            // Runs on the already filtered list, so first and last are judged after notes are
            // dropped.
            UiListHelper.SetFirstAndLast(viewModels);
            
            // Goes through SetProperty with a new collection instead of changing the old one.
            Items = new ObservableCollection<FaqCellItem>(viewModels);
        }
    }
}
