/*
 * Runs the startup work behind the loader screen and then replaces the application's main page.
 * OnAppearingAsync runs the stages in a fixed order and advances Progress before each one. The
 * stages are file cleanup and sync-id filling, planned sleeps, widget sleep input, shortcut
 * category choice, cache warm-up, sync, subscription pruning and purchase restore. Failures are
 * caught, so the main page is still set. Cache warm-up and purchase restore are not awaited and
 * may still run after the main page opens.
 */
using System ;
using System.Collections.Generic ;
using System.Linq ;
using System.Threading.Tasks ;
using System.Timers ;
using BabySleepTracker.Infrastructure ;
using BabySleepTracker.Infrastructure.Controls ;
using BabySleepTracker.Infrastructure.Data.Repositories.Billing ;
using BabySleepTracker.Infrastructure.Data.Repositories.Children ;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes ;
using BabySleepTracker.Infrastructure.Data.Repositories.Events ;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps ;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms ;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings ;
using BabySleepTracker.Infrastructure.Extensions ;
using BabySleepTracker.Infrastructure.Helpers ;
using BabySleepTracker.Infrastructure.Navigation ;
using BabySleepTracker.Infrastructure.Preferences ;
using BabySleepTracker.Infrastructure.Services ;
using BabySleepTracker.Infrastructure.Services.DataFacades ;
using BabySleepTracker.Infrastructure.ViewModels ;
using BabySleepTracker.Models.Db.Billing ;
using BabySleepTracker.Models.Db.Events ;
using BabySleepTracker.Models.Dto.Events ;
using BabySleepTracker.Models.Dto.Sleep ;
using BabySleepTracker.Resources ;
using Xamarin.Essentials ;
using Xamarin.Forms ;
using BabySleepTracker.Features.Notifications.Infrastructure ;
using BabySleepTracker.Infrastructure.Data.Repositories.Base ;
using BabySleepTracker.Models.Common.Timer ;

namespace BabySleepTracker.Features.AppStartup.Loader
{
    public sealed class LoaderViewModel : ViewModelBase
    {
        /// <summary>
        /// Services are resolved once from the shared container when the view model is created, and
        /// every startup step below reuses them.
        /// </summary>
        private readonly IBillingRepository  _billingRepository = DependencyContainer.Current.Resolve<IBillingRepository>() ;
        private readonly IBillingFacade      _billingFacade     = DependencyContainer.Current.Resolve<IBillingFacade>() ;
        private readonly INotificationsFacade _notificationsFacade = DependencyContainer.Current.Resolve<INotificationsFacade>() ;

        private readonly IEventCategoryRepository _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>() ;

        private string _progressText = " " ;

        /// <summary>
        /// Counts CalculateProgress calls and is the numerator of Progress; OnAppearingAsync makes
        /// exactly five calls, matching the total of 5.
        /// </summary>
        private          double _currentProgress ;
        private          BannerMessageDto _bannerMessage ;
        private readonly IBackgroundSyncService _backgroundSyncService = DependencyContainer.Current.Resolve<IBackgroundSyncService>() ;

        public LoaderViewModel()
        {
            // The banner is set only in the free version, when the store flag allows it and the
            // current time falls inside a fixed sale window; otherwise BannerMessage stays null,
            // which also shortens the first delay in OnAppearingAsync.
            if ( AppFeatures.IsNotRuStore && AppFeatures.IsFreeVersion && DateHelper.In(new DateTime( 2024, 9, 15 ), new DateTime( 2024, 10, 14 ), NodaTimeHelper.Now, true) )
            {
                BannerMessage = new BannerMessageDto { Title = LocalizedResources.SaleBanner_Title, Detail = LocalizedResources.SaleBanner_Detail } ;
            }
        }

        public BannerMessageDto BannerMessage
        {
            get => _bannerMessage ;
            private set => SetProperty(ref _bannerMessage, value) ;
        }

        public string ProgressText
        {
            get => _progressText ;
            private set
            {
                if ( string.IsNullOrWhiteSpace(_progressText) )
                {
                    _progressText = " " ;
                }

                SetProperty(ref _progressText, value) ;
            }
        }

        private double _progress ;

        public double Progress
        {
            get => _progress ;
            private set => SetProperty(ref _progress, value) ;
        }

        public string AppVersion => $"{VersionTracking.CurrentVersion} ({AppPreferences.StoreForPublish})" ;

        /// <summary>
        /// Called once before each stage; the fifth call comes before sync, so the bar reaches its
        /// last value while sync, subscription pruning and restore are still running.
        /// </summary>
        private void CalculateProgress()
        {
            _currentProgress++ ;
            Progress = DoubleHelper.CalculatePercent(_currentProgress, maxValue: 5) ;
        }

        public override async Task OnAppearingAsync( IDictionary<string, object> navParameters )
        {
            try
            {
                CalculateProgress() ;
                ProgressText = LocalizedResources.Loader_LoadingInProgress ;
                // Waits 2 seconds when the sale banner is shown and 500 ms otherwise, so the
                // banner stays on screen for a while before work starts.
                await Task.Delay(BannerMessage is not null ? 2000 : 500) ;
            
                CalculateProgress() ;
                await CheckDb() ;
                
                CalculateProgress() ;
                await ProcessFutureSleeps() ;

                CalculateProgress() ;
                await ProcessLastSleepFromWidgetAsync() ;

                // No progress step comes before this call, so shortcut setup and cache warm-up
                // share the fourth step.
                await ProcessCategoriesForShortcuts() ;

                // Not awaited, so the caches fill on a background thread while sync runs, and
                // errors inside InitCache never reach this method's catch.
                Task.Run(InitCache).FireAndForget() ;

                CalculateProgress() ;
                await ProcessSyncAsync() ;
                // Pruning finishes on a background thread before RestorePurchases starts, so any
                // restore works from the pruned purchase table.
                await Task.Run(CheckExpiredSubscriptions) ;
                RestorePurchases() ; 
            }
            catch ( Exception exception )
            {
                // A failing step is logged and the steps after it are skipped, but the main page
                // below is still set.
                LogService.Current.Error(exception) ;
            }

            (Application.Current ?? throw new NullReferenceException()).MainPage = await MainPageFactory.GetMainPageAsync() ;
        }

        /// <summary>
        /// Deletes leftover files with the Excel export extension from the app data and cache
        /// folders. Then, on a background thread, each synced repository fills in missing sync
        /// identifiers. The repositories run one after another inside a single try, so if one
        /// throws, those after it are skipped for this launch and the error is only logged.
        /// </summary>
        private async Task CheckDb()
        {
            try
            {
                FileSystemHelper.ClearFolderByExtension(FileSystem.AppDataDirectory, Infrastructure.Const.OtherConstant.ExcelExtension) ;
                FileSystemHelper.ClearFolderByExtension(FileSystem.CacheDirectory, Infrastructure.Const.OtherConstant.ExcelExtension) ;

                await Task.Run(() =>
                               {
                                   var sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>() ;
                                   sleepRepository.CheckAndFillSyncId() ;

                                   var eventRepository = DependencyContainer.Current.Resolve<IEventRepository>() ;
                                   eventRepository.CheckAndFillSyncId() ;

                                   var planningSleepRepository = DependencyContainer.Current.Resolve<IPlanningSleepRepository>() ;
                                   planningSleepRepository.CheckAndFillSyncId() ;

                                   var childrenRepository = DependencyContainer.Current.Resolve<IChildrenRepository>() ;
                                   childrenRepository.CheckAndFillSyncId() ;

                                   _eventCategoryRepository.CheckAndFillSyncId() ;

                                   var sleepStatsRepository = DependencyContainer.Current.Resolve<ISleepStatsRepository>() ;
                                   sleepStatsRepository.CheckAndFillSyncId() ;

                                   var eventStatsRepository = DependencyContainer.Current.Resolve<IEventStatsRepository>() ;
                                   eventStatsRepository.CheckAndFillSyncId() ;

                                   var shortReviewStatsRepository = DependencyContainer.Current.Resolve<IShortReviewStatsRepository>() ;
                                   shortReviewStatsRepository.CheckAndFillSyncId() ;

                                   var placeRepository = DependencyContainer.Current.Resolve<IPlaceRepository>() ;
                                   placeRepository.CheckAndFillSyncId() ;

                                   var tagRepository = DependencyContainer.Current.Resolve<ITagRepository>() ;
                                   tagRepository.CheckAndFillSyncId() ;

                                   var noteRepository = DependencyContainer.Current.Resolve<INoteRepository>() ;
                                   noteRepository.CheckAndFillSyncId() ;

                                   var sleepNormRepository = DependencyContainer.Current.Resolve<ISleepNormRepository>() ;
                                   sleepNormRepository.CheckAndFillSyncId() ;
                               }) ;
            }
            catch ( Exception exception )
            {
                LogService.Current.Error(exception) ;
            }
        }

        /// <summary>
        /// Until IsWidgetCategoryIdForActionHelloFired is set, stores the SyncId of the event
        /// category with the lowest DbId as the widget's default for new events. If no category
        /// exists, the preference is left unchanged.
        /// </summary>
        private async Task ProcessCategoriesForShortcuts()
        {
            try
            {
                if ( AppFeatures.IsNotRuStore )
                {
                    if ( !WidgetPreferences.IsWidgetCategoryIdForActionHelloFired )
                    {
                        var firstCategoryInSql = await Task.Run(() => _eventCategoryRepository.All().OrderBy(x => x.DbId).FirstOrDefault()) ;

                        if ( firstCategoryInSql is not null )
                        {
                            WidgetPreferences.WidgetCategoryIdForActionNew = firstCategoryInSql.SyncId ;
                        }
                    }
                }
            }
            catch ( Exception exception )
            {
                LogService.Current.Error(exception) ;
            }
            finally
            {
                // Set in finally, so the lookup is tried only once: a failure, an empty category
                // table or the store flag being off all mark it done.
                WidgetPreferences.IsWidgetCategoryIdForActionHelloFired = true ;
            }
        }

        /// <summary>
        /// Runs FutureSleepTimerTask once; it has no catch of its own, so a failure goes to
        /// OnAppearingAsync and skips the later steps.
        /// </summary>
        private async Task ProcessFutureSleeps() => await new FutureSleepTimerTask().ExecuteAsync() ;

        /// <summary>
        /// Sync runs only when sync on start is enabled, a connection exists and this is not the
        /// first launch ever; the progress text changes to the sync message only in that case.
        /// </summary>
        private async Task ProcessSyncAsync()
        {
            try
            {
                // Не показываем лоадер при первом запуске
                if ( AppFeatures.CanSyncOnStart && NetworkHelper.HasConnection && !VersionTracking.IsFirstLaunchEver )
                {
                    ProgressText = LocalizedResources.Loader_SyncInProgress ;
                    await _backgroundSyncService.SyncAsync() ;
                }
            }
            catch ( Exception exception )
            {
                LogService.Current.Error(exception) ;
            }
        }

        // Опрашиваем только покупные бесконечные подписки, срок действия которых подходит к концу (пишем с запасом)
        // Для подтверждения действия подписки необходимо хотя бы раз в месяц подключаться к резервному серверу и подтверждать права доступа
        // Подтверждение действия требуется как минимум раз в месяц, вне зависимости от срока действия
        // https://developer.android.com/google/play/billing/subscriptions#backup-server-update-test-purchases
        // Если подписка активна, не активируем её в случае возврата денег
        private void CheckExpiredSubscriptions()
        {
            var subsType = 1 ; // Подписка бесконечная

            foreach ( var purchase in _billingRepository.All(x => x.PurchaseType == subsType) )
            {
                if ( purchase.TransactionDate is not null )
                {
                    // The condition holds when the transaction date is less than one month before
                    // the current UTC time; those purchases are deleted, while older purchases and
                    // those without a date are kept.
                    if ( purchase.TransactionDate.Value.AddMonths(1) > NodaTimeHelper.UtcNow ) // Если до конца срока действия подписки осталось меньше месяца
                    {
                        _billingRepository.Delete(purchase.DbId) ;
                    }
                }
            }

            _billingFacade.UpdateBillingSettings() ;
        }

        /// <summary>
        /// Decides whether to start a background restore, returning early in debug builds, in
        /// builds without billing, on the first launch and when offline. A restore starts when a
        /// recorded inspection date has arrived, for example one two days ago. Otherwise it starts
        /// only when NeedCheckPurchases is set; with no recorded date and a cleared flag, the
        /// method returns.
        /// </summary>
        private void RestorePurchases()
        {
            if ( App.IsDebug ) return ;

            if ( !AppFeatures.WithBilling ) return ;

            if ( VersionTracking.IsFirstLaunchEver ) return ;

            if ( !NetworkHelper.HasConnection ) return ;

            var checkBillingByDate = BillingPreferences.BillingInspectionDate != DateTime.MinValue                   // Была выполнена покупка, требующая проверки
                                     && NodaTimeHelper.Today >= BillingPreferences.BillingInspectionDate ;           // Дата проверки наступила

            if ( !checkBillingByDate )
            {
                checkBillingByDate = BillingPreferences.NeedCheckPurchases ;
            }

            if ( !checkBillingByDate ) return ; // Нет решений на проверку покупок

            // 1) Проверяем покупки, совершённые не в той локали
            // 2) Проверяем покупку, когда дата проверки наступила

            Task.Run(RestorePurchasesImplAsync).FireAndForget() ;
        }

        /// <summary>
        /// Acts only on iOS in paid builds, and only when the widget left a sleep in the
        /// application state context under the loader page's key. With notification permission, it
        /// passes regular-sleep processing for the cached child's SyncId to the notifications
        /// facade.
        /// </summary>
        private async Task ProcessLastSleepFromWidgetAsync()
        {
            if ( !DeviceHelper.IsIos ) return ;
            
            if ( AppFeatures.IsFreeVersion ) return ;

            if ( ApplicationStateContext.Get<SleepDto>(LoaderPage.SleepFromWidgetKey) is not null )
            {
                var allow = await PermissionHelper.CheckNotificationsAsync() ;

                if ( allow )
                {
                    await _notificationsFacade.ProcessRegularSleepAsync(ChildrenRepository.Cache.SyncId) ;
                }
            }
        }

        private async Task CheckHmsCore()
        {
            try
            {
                var connectResult = await _billingFacade.CheckConnection() ;
                var isAv          = connectResult.IsSuccess ;
            }
            catch ( Exception exception )
            {
                LogService.Current.Error(exception) ;
            }
        }

        /// <summary>
        /// When purchases are stored, restores them only after a successful connection check and
        /// then refreshes billing settings. When none are stored, it resets the inspection date to
        /// DateTime.MinValue, so the date check in RestorePurchases stops starting restores.
        /// </summary>
        private async Task RestorePurchasesImplAsync()
        {
            try
            {
                var hasAnyPurchase = await Task.Run(() => _billingRepository.Any()) ;

                if ( hasAnyPurchase )
                {
                    var connectResult = await _billingFacade.CheckConnection() ;

                    if ( connectResult.IsSuccess )
                    {
                        await _billingFacade.RestoreAsync() ;
                        _billingFacade.UpdateBillingSettings() ;
                    }
                }
                else
                {
                    BillingPreferences.BillingInspectionDate = DateTime.MinValue ;
                }
            }
            catch ( Exception exception )
            {
                LogService.Current.Error(exception) ;
            }
            finally
            {
                // Cleared in finally, so the flag-based check runs once, even when the connection
                // check fails or the restore throws.
                BillingPreferences.NeedCheckPurchases = false ;
            }
        }

        /// <summary>
        /// Calls Any() on each cache only to make it load now; the results are discarded.
        /// </summary>
        private static void InitCache()
        {
            _ = PlaceRepository.Cache.Any() ;
            _ = TagRepository.Cache.Any() ;
            _ = EventCategoryRepository.Cache.Any() ;
            _ = EventStatsRepository.Cache.Any() ;
            _ = SleepStatsRepository.Cache.Any() ;
            _ = NoteRepository.DayStatusesCache.Any() ;
        }
    }
}
