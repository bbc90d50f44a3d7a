/*
 * Builds the app's single service provider on first use and hands out services from it. Before any
 * registration, the constructor moves the SQLite database file from its older location into the
 * app data directory and runs one-time preference migrations, so the database context and services
 * see the current layout. It then registers one shared database context, transient repositories
 * and facades, a shared cache and the report and list strategy classes. Finally it builds the
 * provider and gives the shared context the tracker database name. Resolve is how callers obtain
 * services, and it returns the default value instead of throwing.
 */
using BabySleepTracker.Features.Events.EventExcelExport.Infrastructure;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Features.Notifications.Infrastructure;
using BabySleepTracker.Features.Notifications.Models;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Features.Sleeps.SleepExcelExport.Infrastructure;
using BabySleepTracker.Features.Stats.Infrastructure;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Data.Repositories.Billing;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.DataSync;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using Microsoft.Extensions.DependencyInjection;
using File = System.IO.File;

namespace BabySleepTracker.Infrastructure;

#nullable enable
public class DependencyContainer
{
    /// <summary>
    /// Backing field for Current; it stays null until the first access creates the container.
    /// </summary>
    private static DependencyContainer _current = null!;

    /// <summary>
    /// Built once in the constructor and never replaced; every Resolve call goes through it.
    /// </summary>
    private readonly IServiceProvider _provider;
    
    #region Public properties

    /// <summary>
    /// Creates the container on first read, which runs the file and preference migrations, and
    /// returns the stored instance on later reads.
    /// </summary>
    public static DependencyContainer Current => LazyInitializer.EnsureInitialized<DependencyContainer>(ref _current, () => new DependencyContainer());

    #endregion
    
    #region Public methods

    /// <summary>
    /// Returns null or default when the type is not registered, and also when building it throws.
    /// The exception is logged, not rethrown, so callers must check the result.
    /// </summary>
    public T Resolve<T>()
    {
        T result;
        try
        {
            result = _provider.GetService<T>();
            return result;
        }
        catch (Exception exception)
        {
            LogService.Current.Error(exception);
        }

        return default;
    }

    #endregion

    #region Support methods
    
    /// <summary>
    /// The order matters: files and preferences are migrated before any service exists, and the
    /// database name is set on the context only after the provider is built, since the provider is
    /// what creates the context.
    /// </summary>
    private DependencyContainer()
    {
        MigrateDbFile();
        MigrateAppData();
        
        var serviceCollection = new ServiceCollection();
        
        InitDataAccess(serviceCollection);
        InitServices(serviceCollection);
        
        _provider = serviceCollection.BuildServiceProvider();
        
        // DbContextBase is registered as a singleton, so this is the same instance any later
        // resolve of DbContextBase returns, and the name set here applies to all of them.
        var dbContext = _provider.GetService<DbContextBase>();
        dbContext.DbFileName = DatabaseNames.TrackerDbName;
    }
    
    private static void InitDataAccess(IServiceCollection serviceCollection)
    {
        // One database context serves the whole app, built over a SqlitePlatform. The repositories
        // below are transient, so each resolve makes a new repository object.
        serviceCollection.AddSingleton<DbContextBase>(_ => new DbContext(new SqlitePlatform()));
        serviceCollection.AddTransient<IChildrenRepository, ChildrenRepository>();
        serviceCollection.AddTransient<ISleepRepository, SleepRepository>();
        serviceCollection.AddTransient<IPlaceRepository, PlaceRepository>();
        serviceCollection.AddTransient<ITagRepository, TagRepository>();
        serviceCollection.AddTransient<IEventStatsRepository, EventStatsRepository>();
        serviceCollection.AddTransient<IShortReviewStatsRepository, ShortReviewStatsRepository>();
        serviceCollection.AddTransient<ISleepStatsRepository, SleepStatsRepository>();
        serviceCollection.AddTransient<INoteRepository, NoteRepository>();
        serviceCollection.AddTransient<IPlanningSleepRepository, PlanningSleepRepository>();
        serviceCollection.AddTransient<IEventRepository, EventRepository>();
        serviceCollection.AddTransient<IEventCategoryRepository, EventCategoryRepository>();
        serviceCollection.AddTransient<ISleepNormRepository, SleepNormRepository>();
        serviceCollection.AddTransient<IBillingRepository, BillingRepository>();
        serviceCollection.AddTransient<IDataSyncRepository, DataSyncRepository>();
    }
    
    private static void InitServices(IServiceCollection serviceCollection)
    {
        // The cache is the only singleton among the services, so its contents are shared by
        // everything that resolves it; the rest are created anew on every resolve.
        serviceCollection.AddSingleton<ICacheService, CacheService>();
        serviceCollection.AddTransient<IBillingFacade, BillingFacade>();
        serviceCollection.AddTransient<IStatsAreaFacade, StatsAreaFacade>();
        serviceCollection.AddTransient<INotificationsFacade, NotificationsFacade>();
        
        // Strategies are registered by concrete class with no interface, so they can only be
        // resolved by asking for the class itself.
        serviceCollection.AddTransient<EventReportSimilarStrategy>();
        serviceCollection.AddTransient<EventReportMidnightStrategy>();
        serviceCollection.AddTransient<SleepReportMidnightStrategy>();
        serviceCollection.AddTransient<SleepReportDayFirstStrategy>();
        serviceCollection.AddTransient<SleepReportNightFirstStrategy>();
        serviceCollection.AddTransient<SleepListDayFirstStrategy>();
        serviceCollection.AddTransient<SleepListNightFirstStrategy>();
        serviceCollection.AddTransient<SleepListMidnightStrategy>();
        serviceCollection.AddTransient<EventListMidnightStrategy>();
        serviceCollection.AddTransient<EventListSimilarStrategy>();
        
        serviceCollection.AddTransient<IFutureSleepFacade, FutureSleepFacade>();
        serviceCollection.AddTransient<ISleepPlaceFacade, SleepPlaceFacade>();
        serviceCollection.AddTransient<IEventCategoryService, EventCategoryService>();
        serviceCollection.AddTransient<ITagsFacade, TagsFacade>();
        serviceCollection.AddTransient<ISleepFacade, SleepFacade>();
        serviceCollection.AddTransient<IBackupFacade, BackupFacade>();
        serviceCollection.AddTransient<IDataSyncFacade, DataSyncFacade>();
        serviceCollection.AddTransient<IBackgroundSyncService, BackgroundSyncService>();
        serviceCollection.AddTransient<ILocalBackupService, LocalBackupService>();
    }
    
    /// <summary>
    /// Moves the database file once from its older folder to Xamarin.Essentials' AppDataDirectory.
    /// </summary>
    private static void MigrateDbFile()
    {
        var dbName = DatabaseNames.TrackerDbName + ".db";
        // On iOS the older file sits in Library beside Documents, reached as Documents/../Library;
        // on other platforms it sits directly in the personal documents folder.
        var oldDbPath = DeviceHelper.IsIos
            ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "..", "Library", dbName)
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), dbName);
        var newDbPath = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, dbName);

        // Moves only when the old file exists and the new one does not, so an existing database at
        // the new path is never overwritten.
        if (File.Exists(oldDbPath) && !File.Exists(newDbPath) &&  oldDbPath != newDbPath)
        {
            // A failed move is logged and swallowed, so startup continues with the registrations
            // below.
            try
            {
                File.Move(oldDbPath, newDbPath);
                File.Delete(oldDbPath);
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);
            }
        }
    }
    
    /// <summary>
    /// Each migration is guarded by its own preference flag named by the key, so it runs at most
    /// once per installation.
    /// </summary>
    private static void MigrateAppData()
    {
        MigrateNotifications(key: "Migration_2024_10_10");
        MigrateSleepReportSettings(key: "Migration_2024_11_04");
    }

    private static void MigrateNotifications(string key)
    {
        // The flag is stored before the work, so the migration is marked done on this run whether
        // or not anything is moved.
        if (!Xamarin.Essentials.Preferences.Get(key, defaultValue: false))
        {
            Xamarin.Essentials.Preferences.Set(key, value: true);

            // In a non-paid version the flag is still set, and the old interval preferences are
            // left as they are.
            if (AppFeatures.IsPaidVersion)
            {
                // Each of the five old interval settings becomes a NotificationCondition carrying
                // the same interval text and notification id, with the sleep kind and starting
                // point fixed per case. An interval that parses to zero or less is left untouched.
                if (TimeSpanHelper.StringToTimeSpan(NotificationsPreferences.Notifications_AfterDaySleepStart_Interval).IsGreatThanZero())
                {
                    NotificationConditionsHelper.AddCondition(new NotificationCondition
                    {
                        SleepTime = (int)NotificationConditionSleepTypeEnum.DaySleep,
                        StartingPoint = (int)NotificationsStartingPointEnum.AfterStart,
                        Interval = NotificationsPreferences.Notifications_AfterDaySleepStart_Interval,
                        NotificationId = NotificationsPreferences.DaySleepStartNotification_Id
                    });
                    
                    // Emptying the old setting leaves the added condition as the only record of
                    // this interval.
                    NotificationsPreferences.Notifications_AfterDaySleepStart_Interval = string.Empty;
                }

                if (TimeSpanHelper.StringToTimeSpan(NotificationsPreferences.Notifications_AfterDaySleepEnd_Interval).IsGreatThanZero())
                {
                    NotificationConditionsHelper.AddCondition(new NotificationCondition
                    {
                        SleepTime = (int)NotificationConditionSleepTypeEnum.DaySleep,
                        StartingPoint = (int)NotificationsStartingPointEnum.AfterEnd,
                        Interval = NotificationsPreferences.Notifications_AfterDaySleepEnd_Interval,
                        NotificationId = NotificationsPreferences.DaySleepEndNotification_Id
                    });
                    
                    NotificationsPreferences.Notifications_AfterDaySleepEnd_Interval = string.Empty;
                }

                if (TimeSpanHelper.StringToTimeSpan(NotificationsPreferences.Notifications_AfterNightSleepStart_Interval).IsGreatThanZero())
                {
                    NotificationConditionsHelper.AddCondition(new NotificationCondition
                    {
                        SleepTime = (int)NotificationConditionSleepTypeEnum.NightSleep,
                        StartingPoint = (int)NotificationsStartingPointEnum.AfterStart,
                        Interval = NotificationsPreferences.Notifications_AfterNightSleepStart_Interval,
                        NotificationId = NotificationsPreferences.NightSleepStartNotification_Id
                    });
                    
                    NotificationsPreferences.Notifications_AfterNightSleepStart_Interval = string.Empty;
                }

                if (TimeSpanHelper.StringToTimeSpan(NotificationsPreferences.Notifications_AfterNightSleepEnd_Interval).IsGreatThanZero())
                {
                    NotificationConditionsHelper.AddCondition(new NotificationCondition
                    {
                        SleepTime = (int)NotificationConditionSleepTypeEnum.NightSleep,
                        StartingPoint = (int)NotificationsStartingPointEnum.AfterEnd,
                        Interval = NotificationsPreferences.Notifications_AfterNightSleepEnd_Interval,
                        NotificationId = NotificationsPreferences.NightSleepEndNotification_Id
                    });
                    
                    NotificationsPreferences.Notifications_AfterNightSleepEnd_Interval = string.Empty;
                }
                
                if (TimeSpanHelper.StringToTimeSpan(NotificationsPreferences.Notifications_BeforeFutureSleepStart_Interval).IsGreatThanZero())
                {
                    NotificationConditionsHelper.AddCondition(new NotificationCondition
                    {
                        SleepTime = (int)NotificationConditionSleepTypeEnum.FutureSleep,
                        StartingPoint = (int)NotificationsStartingPointEnum.BeforeStart,
                        Interval = NotificationsPreferences.Notifications_BeforeFutureSleepStart_Interval,
                        NotificationId = NotificationsPreferences.Notifications_FutureSleepStartId
                    });
                    
                    NotificationsPreferences.Notifications_BeforeFutureSleepStart_Interval = string.Empty;
                }
            }
        }
    }
    
    /// <summary>
    /// Empties the stored LastSleepStatsIds once, under its own flag.
    /// </summary>
    private static void MigrateSleepReportSettings(string key)
    {
        if (!Xamarin.Essentials.Preferences.Get(key, defaultValue: false))
        {
            Xamarin.Essentials.Preferences.Set(key, value: true);
            SleepExcelReportPreferences.LastSleepStatsIds = string.Empty;
        }
    }
    
    #endregion
}
