/*
 * Drives the billing screen. On appearance it checks the network and the store connection, loads
 * the subscription and one-time purchase products into two observable lists, and sets CurrentState
 * to Default, or to Error with an ErrorMessage. Each product becomes a BillingCellItem whose tap
 * runs the purchase flow: confirm with the user, buy through the billing facade, then rerun the
 * same loading to refresh the active flags. Restore and refresh also end in that reload. Every
 * command handler returns early while InputTransparent is true.
 */
using BabySleepTracker.Areas.Billing.Models;
using BabySleepTracker.Areas.Billing.ViewModels.Items;
using BabySleepTracker.Const;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.ReleaseNotes;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Data.Repositories.ReleaseNotes;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Billing.ViewModels
{
    public sealed class BillingViewModel
        : ViewModelBase
    {
        private readonly IBillingFacade _billingFacade;
        private readonly IReleaseNotesRepository _releaseNotesRepository;
        private readonly IFaqFacade _faqFacade;
        private BillingPageStateEnum _currentState;
        private string _errorMessage;

        /// <summary>
        /// Loads data on the first appearance, and again whenever the navigation parameters carry
        /// NeedRefreshDataKey; later appearances without that key keep the lists already shown.
        /// IsInitCompleted is set after InitAsync returns, so it is also set when loading ended in
        /// the Error state.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (navParameters.ContainsKey(NeedRefreshDataKey) || !IsInitCompleted)
            {
                ShowAnimation();
                await InitAsync();
                HideAnimation();

                IsInitCompleted = true;
            }
        }

        /// <summary>
        /// Both lists start empty rather than null, so OnOrientationChanged and the Any checks in
        /// OnMakePurchase work before the first load finishes.
        /// </summary>
        private ObservableCollection<BillingCellItem> _purchases = new ObservableCollection<BillingCellItem>();
        private ObservableCollection<BillingCellItem> _subscriptions = new ObservableCollection<BillingCellItem>();

        /// <summary>
        /// Services come from the shared DependencyContainer, so the view model is created without
        /// constructor arguments.
        /// </summary>
        public BillingViewModel()
        {
            _billingFacade = DependencyContainer.Current.Resolve<IBillingFacade>();
            _releaseNotesRepository = DependencyContainer.Current.Resolve<IReleaseNotesRepository>();
            _faqFacade = DependencyContainer.Current.Resolve<IFaqFacade>();
        }

        /// <summary>
        /// Each command property builds a new command through CommandHelper.Create on every read.
        /// </summary>
        public ICommand RestoreCommand => CommandHelper.Create(OnRestore);

        public ICommand GoToSubscriptionManagerCommand => CommandHelper.Create(OnGoToSubscriptionManager);

        /// <summary>
        /// Not bound by the page directly: it is handed to every product cell as its TapCommand in
        /// LoadProductItemsImplementation, with the tapped cell as the parameter.
        /// </summary>
        private ICommand MakePurchaseCommand => CommandHelper.Create<BillingCellItem>(OnMakePurchase);

        public ICommand RefreshCommand => CommandHelper.Create(OnRefresh);

        public ICommand ShowTermsOfUseCommand => CommandHelper.Create(OnShowTermsOfUse);

        public ICommand ShowPrivacyCommand => CommandHelper.Create(OnShowPrivacy);

        public ICommand GoToFaqCommand => CommandHelper.Create(OnShowBillingHelp);

        private async Task OnGoToSubscriptionManager()
        {
            // Does nothing when AppFeatureHelper.WithSubscriptionManagement is off; otherwise it
            // opens the subscription page for the store the app is published to.
            if (!AppFeatureHelper.WithSubscriptionManagement)
                return;

            if (InputTransparent)
                return;

            ShowAnimation();
            await SubscriptionManagementHelper.OpenSubscriptionPageAsync(AppSettings.StoreForPublish);
            HideAnimation();
        }

        private async Task OnMakePurchase(BillingCellItem newPurchaseItem)
        {
            // Taps on a null item, on an item already owned, or while busy are ignored. The
            // network check comes before ShowAnimation, so its early return never leaves the
            // animation running.
            if (newPurchaseItem == null)
                return;

            if (newPurchaseItem.IsActive)
                return;

            if (InputTransparent)
                return;

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Error_NoNetwork);
                return;
            }

            // When any item in Purchases is already active, subscriptions are not offered and the
            // tap silently does nothing. Buying the one-time purchase while a subscription is
            // active still proceeds.
            if (Purchases.Any(x => x.IsActive) && newPurchaseItem.PurchaseType == Plugin.InAppBilling.ItemType.Subscription)
                return;

            ShowAnimation();

            // HideAnimation below runs whether the user confirms or declines; only a confirmation
            // leads to the purchase and the reload.
            if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.Billing_MakePurchase))
            {
                // With an active subscription the user is shown a cancellation notice. Its text
                // depends on whether the new item is another subscription or the one-time
                // purchase. The notice is informational only, and the purchase continues
                // afterwards.
                if (Subscriptions.Any(x => x.IsActive))
                {
                    var notificationText = newPurchaseItem.PurchaseType == Plugin.InAppBilling.ItemType.Subscription
                        ? LocalizedResources.Billing_CancelSubscription_Notification
                        : LocalizedResources.Billing_CancelSubscription_Notification1;

                    await PopupManager.ShowInformationAsync(LocalizedResources.Warning, notificationText);
                }

                await _billingFacade.MakePurchaseAsync(newPurchaseItem.PurchaseType, newPurchaseItem.ProductId);

                // Rebuilds both lists so that each cell's IsActive reflects the store state after
                // the purchase attempt.
                await InitAsync();
            }

            HideAnimation();
        }

        /// <summary>
        /// Restores earlier purchases through the facade, then reloads so restored items show as
        /// active. When offline it shows a network error popup instead.
        /// </summary>
        private async Task OnRestore()
        {
            if (InputTransparent)
                return;

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Error_NoNetwork);
                return;
            }

            ShowAnimation();

            await _billingFacade.RestoreAsync();
            await InitAsync();

            HideAnimation();
        }

        /// <summary>
        /// Reruns the full load, including the network and connection checks, under the busy
        /// animation.
        /// </summary>
        private async Task OnRefresh()
        {
            if (InputTransparent)
                return;

            ShowAnimation();

            await InitAsync();

            HideAnimation();
        }

        /// <summary>
        /// Sets InputTransparent while the page is being launched, so repeated taps during the
        /// launch hit the guard and do nothing.
        /// </summary>
        private async Task OnShowTermsOfUse()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            await Launcher.OpenAsync("https://www.apple.com/legal/internet-services/itunes/dev/stdeula/");

            InputTransparent = false;
        }

        private async Task OnShowPrivacy()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            var language = LanguageSettings.SelectedLanguage;

            // The two listed language codes get the first privacy page; every other language,
            // including a null one, falls to the default page.
            switch (language)
            {
                case "ru":
                case "uk":
                    {
                        await Launcher.OpenAsync("https://privacy.example/Privacy/blob/master/BabyDreamPrivacy");
                        break;
                    }
                default:
                    {
                        await Launcher.OpenAsync("https://privacy.example/Privacy/blob/master/BabyDreamPrivacy_en");
                        break;
                    }
            }

            InputTransparent = false;
        }

        private async Task OnShowBillingHelp()
        {
            // Help is offered only where IsBillingHintVisible holds, that is for the AppStore
            // store or no store.
            if (!IsBillingHintVisible)
                return;

            if (InputTransparent)
                return;

            InputTransparent = true;

            // Release notes are matched both by the store name, as text, within AllowedPlatforms
            // and by an id chosen per device platform through DeviceHelper.OnPlatform.
            var platform = AppSettings.StoreForPublish.ToString();
            var uniqId = DeviceHelper.OnPlatform(ReleaseNoteIds.BillingHelpIos, ReleaseNoteIds.BillingHelpDroid);

            // The repository query runs on a thread-pool thread through Task.Run. Its result goes
            // to the FAQ facade as it is, with no null check here.
            var releaseNote = await Task.Run(() =>
              {
                  return _releaseNotesRepository.Find(x => x.AllowedPlatforms.Contains(platform) && x.UniqueId == uniqId);
              });

            await _faqFacade.ReadAndShowAsync(releaseNote);

            InputTransparent = false;
        }

        /// <summary>
        /// True when publishing to AppStore or with no store set; it controls whether
        /// GoToFaqCommand does anything.
        /// </summary>
        public bool IsBillingHintVisible => AppSettings.StoreForPublish is StoreEnum.AppStore or StoreEnum.None;

        /// <summary>
        /// Only InitAsync changes this, switching it between Default and Error.
        /// </summary>
        public BillingPageStateEnum CurrentState
        {
            get => _currentState;
            private set => SetProperty(ref _currentState, value);
        }

        /// <summary>
        /// Built anew on every read, as a bold caption span with a text color pair for light and
        /// dark themes.
        /// </summary>
        public FormattedString DescriptionHeader
        {
            get
            {
                var fsDescriptionHeader = new FormattedString
                {
                    Spans =
                    {
                        new Span {Text = LocalizedResources.Billing_Description}.Font(FontHelper.CaptionFontSize, FontAttributes.Bold)
                            .TextColor(Resources.Colors.PrimaryTextLight, Resources.Colors.PrimaryTextDark)
                    }
                };

                return fsDescriptionHeader;
            }
        }

        /// <summary>
        /// Three dash-prefixed lines, each pair separated by two LineBreaks so a blank line appears
        /// between them; rebuilt on every read.
        /// </summary>
        public FormattedString Description
        {
            get
            {
                var fsDescription = new FormattedString
                {
                    Spans =
                    {
                        new Span {Text = $"- {LocalizedResources.Billing_Description_1}"}
                            .Font(FontHelper.PrimaryTextFontSize).TextColor(Resources.Colors.PrimaryTextLight, Resources.Colors.PrimaryTextDark),
                        new LineBreak(),
                        new LineBreak(),
                        new Span {Text = $"- {LocalizedResources.WithoutAdvertising}"}
                            .Font(FontHelper.PrimaryTextFontSize).TextColor(Resources.Colors.PrimaryTextLight, Resources.Colors.PrimaryTextDark),
                        new LineBreak(),
                        new LineBreak(),
                        new Span {Text = $"- {LocalizedResources.Widget}"}
                            .Font(FontHelper.PrimaryTextFontSize).TextColor(Resources.Colors.PrimaryTextLight, Resources.Colors.PrimaryTextDark)
                    }
                };

                return fsDescription;
            }
        }

        public ObservableCollection<BillingCellItem> Purchases
        {
            get => _purchases;
            private set => SetProperty(ref _purchases, value);
        }

        public ObservableCollection<BillingCellItem> Subscriptions
        {
            get => _subscriptions;
            private set => SetProperty(ref _subscriptions, value);
        }

        /// <summary>
        /// Set only on the error paths of InitAsync. A later successful load leaves the previous
        /// text in place while CurrentState returns to Default.
        /// </summary>
        public string ErrorMessage
        {
            get => _errorMessage;
            private set => SetProperty(ref _errorMessage, value);
        }

        /// <summary>
        /// The order matters: network first, then the store connection, then the products. Each
        /// failing step sets ErrorMessage and the Error state and stops, so products are never
        /// requested without a connection.
        /// </summary>
        private async Task InitAsync()
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                ErrorMessage = LocalizedResources.Error_NoNetwork;
                CurrentState = BillingPageStateEnum.Error;
                return;
            }

            var checkResult = await _billingFacade.CheckConnection();

            if (!checkResult.IsSuccess)
            {
                // When the check returns no error text, the generic no-connection message is used.
                ErrorMessage = checkResult.Error ?? LocalizedResources.Billing_Error_NoConnection;
                CurrentState = BillingPageStateEnum.Error;
                return;
            }

            // Subscriptions are requested for two product ids and purchases for one. Each list is
            // replaced with a new collection rather than edited in place.
            var subscriptionItems = await LoadProductItemsImplementation(Plugin.InAppBilling.ItemType.Subscription, BillingIds.MonthWithStatsSubscription, BillingIds.MonthWithStatsAndWidgetSubscription);
            Subscriptions = new ObservableCollection<BillingCellItem>(subscriptionItems);

            var purchaseItems = await LoadProductItemsImplementation(Plugin.InAppBilling.ItemType.InAppPurchase, BillingIds.SleepTrackerFullVersion);
            Purchases = new ObservableCollection<BillingCellItem>(purchaseItems);

            // The state becomes Error only when both lists are empty. For example, zero
            // subscriptions and one purchase product still end in Default.
            if (!Subscriptions.Any() && !Purchases.Any())
            {
                ErrorMessage = LocalizedResources.Error_Data;
                CurrentState = BillingPageStateEnum.Error;
                return;
            }

            CurrentState = BillingPageStateEnum.Default;
        }

        /// <summary>
        /// Turns every product returned for the given type and ids into a cell. Each cell's active
        /// flag comes from the facade by product id, and its tap runs the purchase flow. If the
        /// store returns no products, the result is empty.
        /// </summary>
        private async Task<IEnumerable<BillingCellItem>> LoadProductItemsImplementation(Plugin.InAppBilling.ItemType itemType, params string[] productIds)
        {
            var result = new List<BillingCellItem>();
            var products = await _billingFacade.GetProductsList(itemType, productIds);

            foreach (var product in products)
            {
                var billingCellItem = new BillingCellItem(product, itemType)
                {
                    IsActive = _billingFacade.IsActive(product.ProductId),
                    TapCommand = MakePurchaseCommand
                };
                result.Add(billingCellItem);
            }

            return result;
        }

        /// <summary>
        /// Forwards the orientation change to every cell, subscriptions first and then purchases,
        /// before the base handling runs.
        /// </summary>
        protected override void OnOrientationChanged()
        {
            SupportOrientationHelper.RaiseOrientationChange(Subscriptions.Concat(Purchases));
            base.OnOrientationChanged();
        }
    }
}
