/*
 * Drives the billing page: it checks the network and store connection, loads subscription and
 * one-time purchase products through IBillingFacade, and turns them into BillingCellItem rows
 * whose taps run the purchase flow. InitAsync is the single loader. OnAppearingAsync wraps it with
 * a ten-second timeout, while purchase, restore and refresh call it again without a token to
 * re-read which products are active. CurrentState and ErrorMessage report the page's Default or
 * Error state. Every command checks InputTransparent first and returns while it is set, so it acts
 * as a busy flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Billing.Models;
using BabySleepTracker.Features.Billing.ViewModels.Items;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Plugin.InAppBilling;
using Xamarin.Essentials;
using Xamarin.Forms;
using ItemType = Plugin.InAppBilling.ItemType;

namespace BabySleepTracker.Features.Billing.ViewModels
{
    public sealed class BillingViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by OnAppearingAsync: created for one load, then disposed and cleared in its
        /// finally block, so it is null between appearances.
        /// </summary>
        private CancellationTokenSource? _cts;
        /// <summary>
        /// Resolved once in the constructor; every connection, product, purchase and restore call
        /// goes through it.
        /// </summary>
        private readonly IBillingFacade _billingFacade;
        private BillingPageStateEnum _currentState;
        private bool _isSubscriptionManagementVisible;
        private string? _errorMessage;

        /// <summary>
        /// Reloads only on first appearance or when the navigation parameters contain
        /// NeedRefreshDataKey; later appearances keep the lists already loaded.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (!navParameters.ContainsKey(NeedRefreshDataKey) && IsInitCompleted)
                return;

            ShowAnimation();

            // Signals a load from an earlier appearance that is still running to stop at its next
            // cancellation check.
            _cts?.Cancel();
            _cts = new CancellationTokenSource();

            try
            {
                // The timeout takes effect only before Task.Run starts and at InitAsync's
                // ThrowIfCancellationRequested calls, so a slow store call finishes first and the
                // timeout then surfaces as OperationCanceledException.
                _cts.CancelAfter(TimeSpan.FromSeconds(10));

                await InitAsync(_cts.Token);
            }
            catch (OperationCanceledException ex)
            {
                // A timeout or cancellation is reported to the user as a lost store connection.
                ErrorMessage = LocalizedResources.Billing_Error_NoConnection;
                CurrentState = BillingPageStateEnum.Error;

                LogService.Current.Error(ex);
            }
            catch (Exception ex)
            {
                // Any other failure is only logged; CurrentState and ErrorMessage keep their
                // previous values.
                LogService.Current.Error(ex);
            }
            finally
            {
                _cts.Dispose();
                _cts = null;
            }

            // Runs after both success and failure, so IsInitCompleted becomes true even after an
            // error. A later appearance without the refresh key then does not retry, and
            // RefreshCommand is the way to reload.
            HideAnimation();
            IsInitCompleted = true;
        }

        private ObservableCollection<BillingCellItem> _purchases = new ObservableCollection<BillingCellItem>();
        private ObservableCollection<BillingCellItem> _subscriptions = new ObservableCollection<BillingCellItem>();

        #region Public Methods

        #region Constructors

        public BillingViewModel()
        {
            _billingFacade = DependencyContainer.Current.Resolve<IBillingFacade>();
        }

        #endregion

        #region Commands

        public ICommand RestoreCommand => CommandHelper.Create(OnRestore);
        
        public ICommand GoToSubscriptionManagerCommand => CommandHelper.Create(OnGoToSubscriptionManager);

        /// <summary>
        /// Kept private and reached through each cell's TapCommand, set in
        /// LoadProductItemsImplementation, which passes the tapped BillingCellItem to
        /// OnMakePurchase.
        /// </summary>
        private ICommand MakePurchaseCommand => CommandHelper.Create<BillingCellItem>(OnMakePurchase);

        public ICommand RefreshCommand => CommandHelper.Create(OnRefresh);
        
        public ICommand ShowTermsOfUseCommand => CommandHelper.Create(OnShowTermsOfUse);

        public ICommand ShowPrivacyCommand => CommandHelper.Create(OnShowPrivacy);

        public ICommand ShowRussiaBillingHelpCommand => CommandHelper.Create(OnShowBillingHelp);

        #endregion

        #endregion

        #region Commands Implementation

        /// <summary>
        /// Does nothing unless AppFeatures enables subscription management; opens the management
        /// page of the store chosen by AppPreferences.StoreForPublish.
        /// </summary>
        private async Task OnGoToSubscriptionManager()
        {
            if (!AppFeatures.WithSubscriptionManagement)
                return;

            if (InputTransparent)
                return;

            ShowAnimation();
            
            await SubscriptionManagementHelper.OpenSubscriptionPageAsync(AppPreferences.StoreForPublish);
            
            HideAnimation();
        }

        /// <summary>
        /// Guards run before any popup: a null or already-active item, a busy page, or a missing
        /// network each end the call without showing the animation.
        /// </summary>
        private async Task OnMakePurchase(BillingCellItem newPurchaseItem)
        {
            if (newPurchaseItem == null)
                return;

            if (newPurchaseItem.IsActive)
                return;

            if (InputTransparent)
                return;

            if (!NetworkHelper.HasConnection)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            // Only one lifetime purchase can be held: while any purchase is active, tapping a
            // one-time item does nothing, but subscriptions can still be bought.
            if (Purchases.Any(x => x.IsActive) &&
                newPurchaseItem.PurchaseType == ItemType.InAppPurchase)
            {
                return;
            }

            ShowAnimation();

            if (await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning,
                LocalizedResources.Billing_MakePurchase))
            {
                // An active subscription does not block the purchase. The user is only warned,
                // with one message for a one-time item and another for a further subscription.
                if (Subscriptions.Any(x => x.IsActive))
                {
                    var info = newPurchaseItem.PurchaseType == ItemType.InAppPurchase
                        ? LocalizedResources.Billing_CancelSubscription_Notification
                        : LocalizedResources.Billing_CancelSubscription_Notification1;
                    
                    await PopupManager.ShowInformationAsync(LocalizedResources.Warning, info);
                }

                await _billingFacade.MakePurchaseAsync(newPurchaseItem.PurchaseType, newPurchaseItem.ProductId);

                // Reloads the lists so that IsActive and IsSubscriptionManagementVisible reflect
                // the new purchase; this reload has no timeout.
                await InitAsync(CancellationToken.None);
            }

            // Also reached when the user declines the confirmation, so the animation is closed in
            // that case too.
            HideAnimation();
        }

        private async Task OnRestore()
        {
            if (InputTransparent)
                return;

            if (!NetworkHelper.HasConnection)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            ShowAnimation();

            if (await _billingFacade.RestoreAsync())
            {
                ToastHelper.ShowSuccess(LocalizedResources.InAppBilling_Restore_Success);
            }

            // Reloads whether or not the restore succeeded; a failed restore shows no toast here.
            await InitAsync(CancellationToken.None);

            HideAnimation();
        }

        private async Task OnRefresh()
        {
            if (InputTransparent)
                return;

            ShowAnimation();

            // Needs no network check of its own, because InitAsync reports a missing connection as
            // the Error state.
            await InitAsync(CancellationToken.None);

            HideAnimation();
        }

        private async Task OnShowTermsOfUse()
        {
            if (InputTransparent)
                return;

            if (!NetworkHelper.HasConnection)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            // Set around the launch so that repeated taps are ignored until the launcher call
            // returns.
            InputTransparent = true;

            await Launcher.OpenAsync("https://www.apple.com/legal/internet-services/itunes/dev/stdeula/");

            InputTransparent = false;
        }

        private async Task OnShowPrivacy()
        {
            if (InputTransparent)
                return;

            if (!NetworkHelper.HasConnection)
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                return;
            }

            InputTransparent = true;
            
            var language = LanguagePreferences.SelectedLanguage;
            // Language codes ru and uk get the first policy page; every other language gets the
            // second.
            if (language == "ru" || language == "uk")
            {
                await Launcher.OpenAsync("https://privacy.example/policy");
            }
            else
            {
                await Launcher.OpenAsync("https://privacy.example/policy_en");
            }
            

            InputTransparent = false;
        }
        
        private async Task OnShowBillingHelp()
        {
            // Inert unless IsBillingHintVisible holds, so its store, language and free-version
            // conditions apply here too.
            if (!IsBillingHintVisible)
                return;

            if (InputTransparent)
                return;

            InputTransparent = true;

            // Stores other than Google Play and App Store map to an empty link, which skips the
            // confirmation popup.
            string link = AppPreferences.StoreForPublish switch
            {
                StoreEnum.GooglePlay => Urls.BillingHelpGooglePlay,
                StoreEnum.AppStore => Urls.BillingHelpAppStore,
                _ => ""
            };

            if (!string.IsNullOrWhiteSpace(link))
            {
                if (await PopupManager.ShowConfirmationAsync(LocalizedResources.GoToUrl, link))
                {
                    await Browser.OpenAsync(link);
                }
            }

            // Cleared whether the user declined, the link was empty, or the browser opened.
            InputTransparent = false;
        }
        
        #endregion

        #region Properties Implementation

        /// <summary>
        /// True only when all three hold: publishing to App Store or Google Play, selected language
        /// ru, and the free version.
        /// </summary>
        public bool IsBillingHintVisible =>
            (AppPreferences.StoreForPublish == StoreEnum.AppStore ||
            AppPreferences.StoreForPublish == StoreEnum.GooglePlay) &&
            LanguagePreferences.SelectedLanguage == "ru" &&
            AppFeatures.IsFreeVersion;

        public BillingPageStateEnum CurrentState
        {
            get => _currentState;
            private set => SetProperty(ref _currentState, value);
        }

        /// <summary>
        /// Built anew on each read as a single bold header span.
        /// </summary>
        public FormattedString DescriptionHeader => new FormattedString
        {
            Spans =
            {
                SpanFactory.Primary(LocalizedResources.BillingPage_FullVersion_Header, FontSizes.Header, FontAttributes.Bold)
            }
        };
        
        /// <summary>
        /// Rows are separated by two LineBreak spans, which leaves a blank line between them. The
        /// third row is added only on Android, so on other platforms the text ends with the two
        /// breaks.
        /// </summary>
        public FormattedString Description
        {
            get
            {
                var formattedString = new FormattedString();

                formattedString.Spans.Add(SpanFactory.Primary($"- {LocalizedResources.BillingPage_Description_Row1}", FontSizes.Body));

                formattedString.Spans.Add(new LineBreak());
                formattedString.Spans.Add(new LineBreak());
                
                formattedString.Spans.Add(SpanFactory.Primary($"- {LocalizedResources.BillingPage_Description_Row2}", FontSizes.Body));
                
                formattedString.Spans.Add(new LineBreak());
                formattedString.Spans.Add(new LineBreak());

                if (DeviceHelper.IsAndroid)
                {
                    formattedString.Spans.Add(SpanFactory.Primary($"- {LocalizedResources.BillingPage_Description_Row3_Droid}", FontSizes.Body));
                }
                
                return formattedString;
            }
        }

        /// <summary>
        /// Replaced as a whole by InitAsync rather than edited in place, so SetProperty raises the
        /// change for the new collection.
        /// </summary>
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

        public bool IsSubscriptionManagementVisible
        {
            get => _isSubscriptionManagementVisible;
            private set => SetProperty(ref _isSubscriptionManagementVisible, value);
        }

        public string? ErrorMessage
        {
            get => _errorMessage;
            private set => SetProperty(ref _errorMessage, value);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs in a fixed order: network, store connection, subscriptions, purchases. Each failing
        /// step sets ErrorMessage and the Error state: no network, a failed connection, or no
        /// products at all.
        /// </summary>
        private async Task InitAsync(CancellationToken token)
        {
            if (!NetworkHelper.HasConnection)
            {
                ErrorMessage = LocalizedResources.Error_NoNetwork;
                CurrentState = BillingPageStateEnum.Error;
                return;
            }

            token.ThrowIfCancellationRequested();

            // CheckConnection is synchronous, so it runs on the thread pool. The token only stops
            // the task from starting, hence the check right after.
            var con = await Task.Run(() => _billingFacade.CheckConnection(), token);

            token.ThrowIfCancellationRequested();

            if (!con.IsSuccess)
            {
                // An error text supplied by the facade is shown if present; a null Error falls
                // back to the generic no-connection message.
                ErrorMessage = con.Error ?? LocalizedResources.Billing_Error_NoConnection;
                CurrentState = BillingPageStateEnum.Error;
                return;
            }

            token.ThrowIfCancellationRequested();
            // Both subscription ids are requested in one call; the facade's result decides which
            // cells appear and in what order.
            var subscriptions = await LoadProductItemsImplementation(
                ItemType.Subscription, 
                BillingIds.MonthWithStatsSubscription, BillingIds.MonthWithStatsAndWidgetSubscription);

            token.ThrowIfCancellationRequested();
            
            // hide old subscription on iOS v18+
            var withWidgetSubscription = 
                subscriptions.FirstOrDefault(x => x.ProductId == BillingIds.MonthWithStatsAndWidgetSubscription);

            // On iOS 18 or later the widget subscription is removed whatever its state; below 18
            // it is kept only while active. For example, on iOS 17 an active one stays listed and
            // an inactive one is dropped. On Android the list is unchanged.
            if (withWidgetSubscription != null && DeviceHelper.IsIos)
            {
                if (VersionHelper.IsEqualOrGreater(18, 0))
                {
                    subscriptions.Remove(withWidgetSubscription);
                }
                else if (!withWidgetSubscription.IsActive)
                {
                    subscriptions.Remove(withWidgetSubscription);
                }
            }
            
            // Computed from the filtered list, so a removed widget subscription does not count
            // even if it is active.
            IsSubscriptionManagementVisible = subscriptions.Any(x => x.IsActive);
            
            // Assigned before purchases load, so a cancellation at the next check leaves the new
            // subscriptions beside the previous purchases.
            Subscriptions = new ObservableCollection<BillingCellItem>(subscriptions);

            var foreverPurchase = await LoadProductItemsImplementation(ItemType.InAppPurchase, BillingIds.SleepTrackerFullVersion);

            token.ThrowIfCancellationRequested();
            Purchases = new ObservableCollection<BillingCellItem>(foreverPurchase);

            // Error only when both lists are empty; either list alone is enough for Default.
            // Default does not clear an ErrorMessage left from an earlier failure.
            if (!Subscriptions.Any() && !Purchases.Any())
            {
                ErrorMessage = LocalizedResources.Error_Data;
                CurrentState = BillingPageStateEnum.Error;
            }
            else
            {
                CurrentState = BillingPageStateEnum.Default;
            }
        }

        /// <summary>
        /// Builds one cell per product the facade returns, in that order; ids it does not return
        /// get no cell. IsActive is read once per product at build time, so cells reflect it only
        /// as of the last InitAsync.
        /// </summary>
        private async Task<List<BillingCellItem>> LoadProductItemsImplementation(
            ItemType itemType,
            params string[] productIds)
        {
            var result = new List<BillingCellItem>();

            var products = await _billingFacade.GetProducts(itemType, productIds);

            foreach (var product in products)
            {
                var item = new BillingCellItem(product, itemType)
                {
                    IsActive = _billingFacade.IsActive(product.ProductId),
                    TapCommand = MakePurchaseCommand,
                };

                result.Add(item);
            }

            return result;
        }

        #endregion
    }
}
