/*
 * Runs the startup work behind the loader screen, then replaces the application's main page. When
 * the page appears, it waits briefly and handles a sleep recorded from the iOS widget. It then
 * refreshes billing settings, stores the widget's default category once, checks sleep-plan
 * reminders and decides whether to check purchases in the background. A failure in any of these
 * steps is logged and does not stop the switch to the main page or the timer start. The
 * constructor resolves every service from the dependency container and may set the sale banner
 * before the page appears.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Repositories.Billing;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.AppStartup.Loader
{
    public sealed class LoaderViewModel : ViewModelBase
    {
        private readonly IBillingRepository _billingRepository;
        private readonly IBillingFacade _billingFacade;
        private readonly IPlanningSleepService _planningSleepService;
        private readonly INotificationsFacade _notificationsFacade;
        private readonly IEventCategoryRepository _eventCategoryRepository;

        /// <summary>
        /// Backing field for BannerMessage. It stays null when no banner applies.
        /// </summary>
        private BannerMessageDto _bannerMessage;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            try
            {
                // The delay is 500 ms by default. It becomes 1000 ms when a banner is set and this
                // is not the first launch, so the loader stays up longer.
                var delay = 500;

                if (!VersionTracking.IsFirstLaunchEver && BannerMessage != null)
                {
                    delay = 1000;
                }

                await Task.Delay(delay);

                if (DeviceHelper.IsIos)
                {
                    await ProcessLastSleepFromWidgetAsync();
                }

                // Runs on a worker thread so the UI thread stays free. It is awaited, so it
                // finishes before ProcessPurchases reads the billing settings.
                await Task.Run(() =>
                {
                    _billingFacade.UpdateBillingSettings();
                });

                //Запись категории по умолчанию для виджета
                if (AppFeatureHelper.IsNotRuStore
                    && !WidgetSettings.IsWidgetCategoryIdForActionHelloFired)
                {
                    // The flag below is set even when no category is found, so this lookup runs at
                    // most once and a missing category is not retried on later launches.
                    var category = await Task.Run(() => _eventCategoryRepository.FirstOrDefault());

                    if (category != null)
                    {
                        WidgetSettings.WidgetCategoryIdForAction = category.DbId;
                    }

                    WidgetSettings.IsWidgetCategoryIdForActionHelloFired = true;
                }

                //Проверяем можно ли запланировать уведомления о напоминаниях по плану сна
                if (AppFeatureHelper.WithPlanning
                    && AppSettings.SelectedChildId > 0)
                {
                    // Runs only when a child id above zero is selected.
                    await Task.Run(() => _planningSleepService.CheckPlanningSleeps(AppSettings.SelectedChildId));
                }

                ProcessPurchases();
            }
            catch (System.Exception e)
            {
                LogService.Current.Error(e);
            }

            // This is outside the try block, so the main page is still replaced after a logged
            // startup failure.
            var app = Application.Current;
            var page = await MainPageHelper.GetMainPageAsync();
            app.MainPage = page;

            //Enable timer
            App.EnableTimer();
        }

        public LoaderViewModel()
        {
            _billingRepository = DependencyContainer.Current.Resolve<IBillingRepository>();
            _billingFacade = DependencyContainer.Current.Resolve<IBillingFacade>();
            _planningSleepService = DependencyContainer.Current.Resolve<IPlanningSleepService>();
            _notificationsFacade = DependencyContainer.Current.Resolve<INotificationsFacade>();
            _eventCategoryRepository = DependencyContainer.Current.Resolve<IEventCategoryRepository>();

            // The banner appears only when the store flag holds, the current time is inside the
            // fixed window and the billing state is not Paid.
            if (AppFeatureHelper.IsNotRuStore
                && DateHelper.IsIntersected(new System.DateTime(2024, 2, 27), new System.DateTime(2024, 3, 14), NodaTimeHelper.Now)
                && BillingSettings.Billing_BillingState != BillingTypeEnum.Paid)
            {
                BannerMessage = new BannerMessageDto
                {
                    Title = LocalizedResources.SaleBanner_Title,
                    Detail = LocalizedResources.SaleBanner_Detail,
                };
            }
        }

        public BannerMessageDto BannerMessage
        {
            get { return _bannerMessage; }
            private set
            {
                SetProperty(ref _bannerMessage, value);
            }
        }

        /// <summary>
        /// Example: NeedCheckPurchases is false, the build is not debug, this is not the first
        /// launch, the device has internet and the last check was 6 days ago. Since 6 &gt; 5, a
        /// check runs; at exactly 5 days it does not. Both branches are fire-and-forget, so page
        /// switching never waits for billing.
        /// </summary>
        private void ProcessPurchases()
        {
            var needCheck = BillingSettings.NeedCheckPurchases;

            if (!needCheck)
            {
                needCheck = !App.IsDebug
                            && !VersionTracking.IsFirstLaunchEver
                            && Connectivity.NetworkAccess == NetworkAccess.Internet
                            && (NodaTimeHelper.Now - InAppSettings.LastInAppCheckDate).TotalDays > 5;
            }

            // WithBilling gates the check even when NeedCheckPurchases requested it.
            needCheck = needCheck && AppFeatureHelper.WithBilling;

            if (needCheck)
            {
                CheckPurchasesAsync().FireAndForget(callback: null);
            }
            else if (AppSettings.StoreForPublish == StoreEnum.Amazon)
            {
                // Only a connection check, with no purchase check, for this store when no purchase
                // check is due.
                CheckHmsCore().FireAndForget(callback: null);
            }
        }

        private async Task ProcessLastSleepFromWidgetAsync()
        {
            // Widget notifications are scheduled only when notification permission is granted.
            if (await PermissionHelper.CheckNotificationsAsync(DependencyService.Get<IAllowNotificationsPermission>()))
            {
                var sleep = ApplicationStateContext.Get<Data.Models.Dto.Sleep.SleepDto>(LoaderPage.SleepFromWidgetKey);

                if (sleep != null)
                {
                    // A finished sleep schedules notifications from its end time. An ongoing sleep
                    // schedules them from its start time.
                    if (sleep.EndTime.HasValue)
                    {
                        await _notificationsFacade.CreateAfterSleepEndAsync(sleep.EndTime.GetValueOrDefault(), sleep.IsNight);
                    }
                    else
                    {
                        await _notificationsFacade.CreateAfterSleepStartAsync(sleep.StartTime, sleep.IsNight);
                    }
                }
            }
        }

        private async Task CheckHmsCore()
        {
            try
            {
                var result = await _billingFacade.CheckConnection();

                _ = result.IsSuccess;
            }
            catch (System.Exception e)
            {
                LogService.Current.Error(e);
            }
        }

        /// <summary>
        /// Checks purchases with the store only when local purchase records exist and the
        /// connection check succeeds.
        /// </summary>
        private async Task CheckPurchasesAsync()
        {
            try
            {
                var hasPurchases = await Task.Run(() => _billingRepository.Any());

                if (hasPurchases)
                {
                    //Check internet connection
                    var connectionResult = await _billingFacade.CheckConnection();

                    if (connectionResult.IsSuccess)
                    {
                        //Restore orders
                        await _billingFacade.CheckPurchasesAsync();
                        // LastInAppCheckDate is updated only after a successful check, so failures
                        // leave the five-day rule free to trigger again.
                        InAppSettings.LastInAppCheckDate = NodaTimeHelper.Today;
                    }
                }

                // Billing settings are refreshed even when no purchases exist or the connection
                // failed.
                _billingFacade.UpdateBillingSettings();
            }
            catch (System.Exception e)
            {
                LogService.Current.Error(e);
            }
            finally
            {
                // Cleared in finally, so a forced check is attempted once whether it succeeds or
                // throws. After that, only the five-day rule triggers checks.
                BillingSettings.NeedCheckPurchases = false;
            }
        }
    }

    /// <summary>
    /// Holds the banner's title and detail text, filled from localized resources in the
    /// constructor.
    /// </summary>
    public record BannerMessageDto
    {
        public string Title { get; set; }

        public string Detail { get; set; }
    }
}
