/*
 * Routes billing work to one of two back ends. On iOS, or when StoreForPublish casts to 0, it uses
 * the Plugin.InAppBilling client (CrossInAppBilling). Otherwise it uses an IHmsBillingService
 * resolved from DependencyService. Purchases returned by either store become PurchaseDto rows in
 * IBillingRepository, the only shared state, and UpdateBillingSettings reduces the purchased rows
 * to one BillingTypeEnum in BillingPreferences. Each plugin-path method opens its own connection
 * and closes it in a finally block, so no connection outlives a call. On the IHmsBillingService
 * path a purchase completes later through AppGallery messages, which the handlers below store
 * before unsubscribing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Features.Billing.Models;
using BabySleepTracker.Infrastructure.Data.Repositories.Billing;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Common.EventAggregator;
using BabySleepTracker.Models.Common.EventAggregator.AppGallery;
using BabySleepTracker.Models.Db.Billing;
using BabySleepTracker.Models.Dto.Billing;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Plugin.InAppBilling;

namespace BabySleepTracker.Infrastructure.Services.DataFacades
{
    /// <summary>
    /// Holds no state besides the repository. Store connections are opened per call, and the
    /// AppGallery message subscriptions live only between MakePurchaseAsync and the first success
    /// or error message.
    /// </summary>
    public sealed class BillingFacade : IBillingFacade
    {
        /// <summary>
        /// The local purchase store. IsActive and UpdateBillingSettings read only this, so they
        /// reflect the last purchase or restore, not a live store query.
        /// </summary>
        private readonly IBillingRepository _repository;

        #region IBillingFacade methods

        /// <summary>
        /// On the plugin path the result is the ConnectAsync flag with an empty message, or false
        /// plus the exception text when connecting throws. The IHmsBillingService result is
        /// returned as is, and nothing here catches its exceptions.
        /// </summary>
        public async Task<CheckConnectionDto> CheckConnection()
        {
            LogService.Current.Info();

            // ios и рута используют google in-app
            if (DeviceHelper.IsIos || (int)AppPreferences.StoreForPublish == 0)
            {
                try
                {
                    // The true argument asks the plugin to allow pending purchases, which is why
                    // MakePurchaseAsync and ProcessRestoredPurchases handle PaymentPending.
                    var response = await CrossInAppBilling.Current.ConnectAsync(true);
                    return new CheckConnectionDto(response, string.Empty);
                }
                catch (Exception ex)
                {
                    var checkConnectionDto = new CheckConnectionDto(false, ex.Message);
                    LogService.Current.Error(ex);

                    return checkConnectionDto;
                }
                finally
                {
                    // Runs after both the success and the failure return, so the connection is
                    // closed before the caller gets the DTO.
                    await CrossInAppBilling.Current.DisconnectAsync();
                }
            }

            // app gallery
            return await DependencyService.Get<IHmsBillingService>().ConnectAsync();
        }


        /// <summary>
        /// Never returns null. A failed connection, a swallowed exception, a null product list or a
        /// failed HMS connection all yield an empty list.
        /// </summary>
        public async Task<IList<InAppBillingProduct>> GetProducts(ItemType itemType, params string[] purchaseNames)
        {
            LogService.Current.Info();

            var result = new List<InAppBillingProduct>();

            // ios и рута используют google in-app
            if (DeviceHelper.IsIos || (int)AppPreferences.StoreForPublish == 0)
            {
                try
                {
                    var connectResult = await CrossInAppBilling.Current.ConnectAsync(true);
                    if (!connectResult)
                    {
                        ToastHelper.ShowWarning(string.Format("Не удалось подключиться к {0}", AppPreferences.StoreForPublish));
                        LogService.Current.Info("Can't connect to Billing");
                        return result;
                    }

                    var responseProductInfo = await CrossInAppBilling.Current.GetProductInfoAsync(itemType, purchaseNames);
                    // The plugin may hand back null, so an empty sequence keeps AddRange from
                    // throwing.
                    result.AddRange(responseProductInfo ?? Enumerable.Empty<InAppBillingProduct>());
                }
                catch (Exception ex)
                {
                    LogService.Current.Error(ex);
                }
                finally
                {
                    await CrossInAppBilling.Current.DisconnectAsync();
                }
            }
            else // huawei
            {
                // Unlike the plugin branch, this branch has no try/catch, so exceptions from the
                // service reach the caller.
                var billingService = DependencyService.Get<IHmsBillingService>();
                var connectResult = await billingService.ConnectAsync();
                if (connectResult.IsSuccess == false)
                {
                    return result;
                }

                var products = await billingService.GetProductInfoAsync(itemType, purchaseNames);
                result.AddRange(products);
            }

            return result;
        }


        /// <summary>
        /// On the plugin path the purchase is bought, stored and reflected in BillingPreferences
        /// before returning. On the other path this only starts the purchase, and the result is
        /// stored later by the message handlers.
        /// </summary>
        public async Task MakePurchaseAsync(ItemType itemType, string productId)
        {
            LogService.Current.Info();

            // ios и рута используют google in-app
            if (DeviceHelper.IsIos || (int)AppPreferences.StoreForPublish == 0)
            {
                try
                {
                    var connectResult = await CrossInAppBilling.Current.ConnectAsync(true);
                    if (!connectResult)
                    {
                        await PopupManager.ShowErrorAsync(string.Format("Не удалось подключиться к {0}", AppPreferences.StoreForPublish));
                        LogService.Current.Info("Can't connect to Billing");
                        return;
                    }

                    // Set before PurchaseAsync, so the flag already stands if the purchase throws,
                    // is cancelled (null) or ends in an unhandled state.
                    BillingPreferences.NeedCheckPurchases = true;
                    var purchaseFromStore = await CrossInAppBilling.Current.PurchaseAsync(productId, itemType);
                    // A null purchase returns with nothing stored; the finally block still
                    // disconnects and sends the banner message.
                    if (purchaseFromStore == null)
                    {
                        return;
                    }

                    LogService.Current.Info("purchaseFromStore is valid");
                    LogService.Current.Info($@"purchaseFromStore.State=={purchaseFromStore.State}");

                    var purchaseType = itemType == ItemType.InAppPurchase ? PurchaseTypeEnum.InAppPurchase : PurchaseTypeEnum.Subscription;
                    // Purchased items are finalized first and kept only if finalization succeeds.
                    // PaymentPending items are kept as Pending without finalizing. Any other state
                    // gives null, so nothing is saved.
                    var purchaseToSave = purchaseFromStore.State switch
                    {
                        PurchaseState.Purchased => await ProcessPurchasedProductAsync(purchaseFromStore, purchaseType),
                        PurchaseState.PaymentPending => ProcessPendingProductAsync(purchaseFromStore, purchaseType),
                        _ => null
                    };

                    if (purchaseToSave == null)
                    {
                        LogService.Current.Info("purchaseToSave is null");

                        return;
                    }

                    // Neither helper sets the transaction date, so it is copied from the store
                    // purchase here before saving.
                    purchaseToSave.TransactionDate = purchaseFromStore.TransactionDateUtc;
                    // Sets the next inspection date. For example, on 10 January an in-app purchase
                    // sets 10 February and a subscription sets 24 January.
                    if (purchaseToSave.PurchaseType == PurchaseTypeEnum.InAppPurchase)
                    {
                        BillingPreferences.BillingInspectionDate = NodaTimeHelper.Today.AddMonths(1);
                    }
                    else if (purchaseToSave.PurchaseType == PurchaseTypeEnum.Subscription)
                    {
                        BillingPreferences.BillingInspectionDate = NodaTimeHelper.Today.AddDays(14);
                    }

                    // Awaited before UpdateBillingSettings so the new row is counted. A Pending
                    // row is saved but does not change the billing type, because only Purchased
                    // rows are read there.
                    await Task.Run(() =>
                        _repository.AddOrUpdate(purchaseToSave));

                    UpdateBillingSettings();

                }
                catch (InAppBillingPurchaseException ex)
                {
                    LogService.Current.Error(ex);

                    await PopupManager.ShowErrorAsync(LocalizedResources.InAppBilling_Buy_Fail);
                }
                catch (Exception ex)
                {
                    LogService.Current.Error(ex);

                    await PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);
                }
                finally
                {
                    await CrossInAppBilling.Current.DisconnectAsync();
                    // Runs on every exit from the try block, including the failed-connect and
                    // null-purchase returns, so visibility is recomputed even when nothing was
                    // bought.
                    EventAggregator.SendMessage(new BannerUpdateVisibilityMessage()); //тут чтобы сразу пересчитались субпремиум фичи и баннер
                }
            }
            else // huawei
            {
                var billingService = DependencyService.Get<IHmsBillingService>();
                var connectResult = await billingService.ConnectAsync();
                if (connectResult.IsSuccess == false)
                {
                    return;
                }

                // Nothing is stored here. When the call returns true, Subscribe registers for the
                // AppGallery success and error messages, whose handlers save the purchase and
                // unsubscribe.
                var purchaseResult = await billingService.MakePurchaseAsync(itemType, productId);
                if (purchaseResult == false)
                {
                    return;
                }

                Subscribe();
            }
        }


        /// <summary>
        /// Replaces the local purchases with what the store reports and returns true if at least
        /// one purchase was stored. The repository is cleared before the store is queried, so a
        /// failure after the delete leaves it empty and the billing state becomes None.
        /// </summary>
        public async Task<bool> RestoreAsync()
        {
            LogService.Current.Info();

            var isSuccess = false;

            // ios и рута используют google in-app
            if (DeviceHelper.IsIos || (int)AppPreferences.StoreForPublish == 0)
            {
                try
                {
                    // An early return here skips UpdateBillingSettings at the end, but the finally
                    // block still disconnects and sends the banner message.
                    var connectResult = await CrossInAppBilling.Current.ConnectAsync(true);
                    if (!connectResult)
                    {
                        LogService.Current.Info("Can't connect to Billing");
                        return false;
                    }

                    // Сбрасываю данные из локальной БД, чтобы результатом было то, что есть в AppStore или GooglePlay
                    await Task.Run(() => _repository.Delete());

                    // In-app purchases are processed before subscriptions, and each stored item
                    // resets BillingInspectionDate. If both kinds restore anything, the 14-day
                    // subscription date from the second pass is what remains.
                    var purchasesFromStoreInApp = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);
                    var purchaseRestored = await ProcessRestoredPurchases(purchasesFromStoreInApp, PurchaseTypeEnum.InAppPurchase);

                    var purchasesFromStoreSubscription = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.Subscription);
                    var subscriptionRestored = await ProcessRestoredPurchases(purchasesFromStoreSubscription, PurchaseTypeEnum.Subscription);

                    // True if either pass stored at least one item.
                    isSuccess = purchaseRestored || subscriptionRestored;
                }
                catch (InAppBillingPurchaseException ex)
                {
                    LogService.Current.Error(ex);
                }
                catch (Exception ex)
                {
                    LogService.Current.Error(ex);
                }
                finally
                {
                    await CrossInAppBilling.Current.DisconnectAsync();
                    EventAggregator.SendMessage(new BannerUpdateVisibilityMessage()); //тут чтобы сразу пересчитались субпремиум фичи и баннер
                }
            }
            else // huawei
            {
                var billingService = DependencyService.Get<IHmsBillingService>();
                var connectResult = await billingService.ConnectAsync();
                // Repository calls here run synchronously on the caller's thread, and the
                // service's results are passed straight to AddOrUpdate without conversion.
                if (connectResult.IsSuccess)
                {
                    // Сбрасываю данные из локальной БД, чтобы результатом было то, что есть в AppGallery
                    _repository.Delete();

                    var purchaseRestored = false;
                    var subscriptionRestored = false;

                    var purchasesFromStoreInApp = await billingService.RestorePurchasesAsync(ItemType.Subscription);
                    // A null or empty result counts as nothing restored and leaves the repository
                    // untouched for this kind.
                    if (!purchasesFromStoreInApp.IsNullOrEmpty())
                    {
                        purchaseRestored = true;

                        _repository.AddOrUpdate(purchasesFromStoreInApp);
                    }

                    var purchasesFromStoreSubscription = await billingService.RestorePurchasesAsync(ItemType.InAppPurchase);
                    if (!purchasesFromStoreSubscription.IsNullOrEmpty())
                    {
                        subscriptionRestored = true;

                        _repository.AddOrUpdate(purchasesFromStoreSubscription);
                    }

                    isSuccess = purchaseRestored || subscriptionRestored;
                }
                else
                {
                    LogService.Current.Info("Can't connect to Billing");
                }
            }

            // Shared by both store paths, so the billing state always matches the repository after
            // a restore that got past connecting.
            UpdateBillingSettings();

            EventAggregator.SendMessage(new BannerUpdateVisibilityMessage()); //тут чтобы сразу пересчитались субпремиум фичи и баннер

            return isSuccess;
        }


        /// <summary>
        /// Needs an exact product id match on a Purchased row; Pending rows do not count as active.
        /// </summary>
        public bool IsActive(string productId)
        {
            return _repository.Any(x => x.ProductId == productId && x.PurchaseState == (int)PurchaseStateEnum.Purchased);
        }


        /// <summary>
        /// Clears every local purchase but leaves BillingPreferences as it was until
        /// UpdateBillingSettings runs.
        /// </summary>
        public void Delete()
        {
            _repository.Delete();
        }

        #endregion


        #region Methods

        /// <summary>
        /// Stores every Purchased or Pending item as a PurchaseDto and returns true if at least one
        /// was stored. A null sequence, or one holding only other states, returns false. Each write
        /// is awaited in turn, so items are saved in store order.
        /// </summary>
        private async Task<bool> ProcessRestoredPurchases(IEnumerable<InAppBillingPurchase> inAppBillingPurchases, PurchaseTypeEnum purchaseType)
        {
            if (inAppBillingPurchases == null)
            {
                return false;
            }

            bool result = false;
            foreach (var item in inAppBillingPurchases)
            {
                var productId = item.ProductId;
                // Both full-version ids are stored under SleepTrackerFullVersion, so either
                // purchase restores to one local product.
                if (item.ProductId == BillingIds.SleepTrackerFullVersion || item.ProductId == BillingIds.SleepTrackerFullVersionOld)
                {
                    productId = BillingIds.SleepTrackerFullVersion;
                }

                var purchaseLocal = item.State switch
                {
                    PurchaseState.Purchased => new PurchaseDto { ProductId = productId, PurchaseState = PurchaseStateEnum.Purchased },
                    PurchaseState.PaymentPending => new PurchaseDto { ProductId = productId, PurchaseState = PurchaseStateEnum.Pending },
                    _ => null
                };
                if (purchaseLocal == null)
                {
                    continue;
                }

                purchaseLocal.PurchaseType = purchaseType;
                purchaseLocal.TransactionDate = item.TransactionDateUtc;

                // Reset for every stored item, always to the same date within one call, since
                // purchaseType does not change inside the loop.
                if (purchaseType == PurchaseTypeEnum.InAppPurchase)
                {
                    BillingPreferences.BillingInspectionDate = NodaTimeHelper.Today.AddMonths(1);
                }
                else if (purchaseType == PurchaseTypeEnum.Subscription)
                {
                    BillingPreferences.BillingInspectionDate = NodaTimeHelper.Today.AddDays(14);
                }

                await Task.Run(() => _repository.AddOrUpdate(purchaseLocal));
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Builds a Pending record without contacting the store; the caller adds the transaction
        /// date.
        /// </summary>
        private PurchaseDto ProcessPendingProductAsync(InAppBillingPurchase purchaseFromStore, PurchaseTypeEnum purchaseType)
        {
            var result = new PurchaseDto
            {
                ProductId = purchaseFromStore.ProductId,
                PurchaseState = PurchaseStateEnum.Pending,
                PurchaseType = purchaseType,
            };

            return result;
        }


        /// <summary>
        /// Static because it uses no instance state. Finalizes by transaction id, and on failure
        /// shows the common error popup and returns null so the caller saves nothing.
        /// </summary>
        private static async Task<PurchaseDto> ProcessPurchasedProductAsync(InAppBillingPurchase purchaseFromStore, PurchaseTypeEnum purchaseType)
        {
            PurchaseDto result = null;

            var finalizeResult = await CrossInAppBilling.Current.FinalizePurchaseAsync(purchaseFromStore.TransactionIdentifier);
            // Only the first tuple is checked. For example, a result of [(id, false)] or an empty
            // or null list gives null, while [(id, true)] gives a Purchased DTO.
            if (finalizeResult?.IsNullOrEmpty() == false && finalizeResult.ElementAt(0).Item2)
            {
                result = new PurchaseDto
                {
                    ProductId = purchaseFromStore.ProductId,
                    PurchaseState = PurchaseStateEnum.Purchased,
                    PurchaseType = purchaseType
                };

                ToastHelper.ShowSuccess(LocalizedResources.InAppBilling_Buy_Success);
            }
            else
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);
            }

            return result;
        }


        /// <summary>
        /// Both subscriptions use this instance as the key, which is what Unsubscribe removes by.
        /// </summary>
        private void Subscribe()
        {
            EventAggregator.Subscribe<AppGallerySuccessPurchaseMessage>(this, OnAppGallerySuccessPurchase);
            EventAggregator.Subscribe<AppGalleryErrorPurchaseMessage>(this, OnAppGalleryErrorPurchase);
        }


        private void Unsubscribe()
        {
            EventAggregator.Unsubscribe<AppGallerySuccessPurchaseMessage>(this);
            EventAggregator.Unsubscribe<AppGalleryErrorPurchaseMessage>(this);
        }


        /// <summary>
        /// The popup task is discarded rather than awaited, so Unsubscribe runs straight away
        /// without waiting for the popup to close.
        /// </summary>
        private void OnAppGalleryErrorPurchase(AppGalleryErrorPurchaseMessage message)
        {
            _ = PopupManager.ShowErrorAsync(LocalizedResources.Error_Common);

            Unsubscribe();
        }


        /// <summary>
        /// async void because it is a message callback. A null message or value stores nothing, but
        /// both subscriptions are still removed, so any success message ends the wait.
        /// </summary>
        private async void OnAppGallerySuccessPurchase(AppGallerySuccessPurchaseMessage message)
        {
            if (message?.Value != null)
            {                
                await Task.Run(() => 
                    _repository.AddOrUpdate(message.Value));

                UpdateBillingSettings();

                EventAggregator.SendMessage(new BannerUpdateVisibilityMessage()); //тут чтобы сразу пересчитались субпремиум фичи и баннер
            }

            Unsubscribe();
        }

        #endregion


        public BillingFacade(IBillingRepository repository)
        {
            _repository = repository;
        }



        /// <summary>
        /// Later checks override earlier ones, giving the precedence full version over
        /// stats-and-widget over stats-only. For example, on Android, MonthWithStatsSubscription
        /// plus SleepTrackerFullVersionOld ends as Full. With no Purchased rows the state is None.
        /// </summary>
        public void UpdateBillingSettings()
        {
            var billingType = BillingTypeEnum.None;

            // Pending rows are excluded, so a purchase awaiting payment grants nothing yet.
            var purchase = _repository.All(x => x.PurchaseState == (int)PurchaseStateEnum.Purchased);
            if (purchase.Any())
            {
                var productIds = purchase.Select(x => x.ProductId).ToList();

                // On iOS either subscription id gives StatsWidgetSubscription. Elsewhere the
                // stats-only id gives StatsSubscription unless the widget subscription is also
                // present.
                if (DeviceHelper.IsIos)
                {
                    if (productIds.Contains(BillingIds.MonthWithStatsSubscription))
                    {
                        billingType = BillingTypeEnum.StatsWidgetSubscription;
                    }

                    if (productIds.Contains(BillingIds.MonthWithStatsAndWidgetSubscription))
                    {
                        billingType = BillingTypeEnum.StatsWidgetSubscription;
                    }
                }
                else
                {
                    if (productIds.Contains(BillingIds.MonthWithStatsSubscription))
                    {
                        billingType = BillingTypeEnum.StatsSubscription;
                    }

                    if (productIds.Contains(BillingIds.MonthWithStatsAndWidgetSubscription))
                    {
                        billingType = BillingTypeEnum.StatsWidgetSubscription;
                    }
                }

                if (productIds.Contains(BillingIds.SleepTrackerFullVersionOld))
                {
                    billingType = BillingTypeEnum.Full;
                }

                if (productIds.Contains(BillingIds.SleepTrackerFullVersion))
                {
                    billingType = BillingTypeEnum.Full;
                }
            }

            // Written on every call, so removing all Purchased rows resets the stored state to
            // None.
            BillingPreferences.Billing_BillingState = billingType;
        }
    }
}
