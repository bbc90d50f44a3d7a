/*
 * Builds one lazily created service container for the app. On first access it moves the old SQLite
 * database file into the app data folder, registers the data context, repositories and services,
 * builds the provider and sets the database file name on the shared context. The file move runs
 * first, before anything can open the database. Callers reach everything through Current.Resolve,
 * which logs failures and returns default instead of throwing.
 */
using BabySleepTracker.Areas.Stats.Infrastructure;
using BabySleepTracker.Const;
using BabySleepTracker.Data;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Repositories.Advisers;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Repositories.Billing;
using BabySleepTracker.Data.Repositories.Children;
using BabySleepTracker.Data.Repositories.DayNotes;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.Planning;
using BabySleepTracker.Data.Repositories.ReleaseNotes;
using BabySleepTracker.Data.Repositories.SleepNorms;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using BabySleepTracker.Infrastructure.Services.Excel;
using BabySleepTracker.Infrastructure.Services.Excel.Strategies;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;

namespace BabySleepTracker;

public class DependencyContainer
{
	/// <summary>
	/// Backing field for Current; it stays null until the first read.
	/// </summary>
	private static DependencyContainer _current;
	private readonly IServiceProvider _provider;

	/// <summary>
	/// EnsureInitialized runs the constructor on first access, so the database move and all
	/// registration happen at that moment, not at app start.
	/// </summary>
	public static DependencyContainer Current => LazyInitializer.EnsureInitialized(ref _current, () => new DependencyContainer());

	/// <summary>
	/// GetService returns default for unregistered types. Exceptions thrown while building a
	/// registered service are logged and also turned into default, so callers must handle null.
	/// </summary>
	public T Resolve<T>()
	{
		try
		{
			return _provider.GetService<T>();
		}
		catch (Exception e)
		{
			LogService.Current.Error(e);
			return default;
		}
	}

	private DependencyContainer()
	{
		MigrateDbFile();
		var serviceCollection = new ServiceCollection();
		InitDataAccess(serviceCollection);
		InitServices(serviceCollection);
		_provider = serviceCollection.BuildServiceProvider();
		// This runs after the provider is built because the context can only be reached through
		// it. Since the context is a singleton, every later resolution sees this file name.
		_provider.GetService<DbContextBase>().DbFileName = DatabaseNames.TrackerDbName;
	}

	private static void InitDataAccess(IServiceCollection serviceCollection)
	{
		// Singleton: one context instance, created on first request, is shared by everyone who
		// resolves DbContextBase.
		serviceCollection.AddSingleton<DbContextBase, DbContext>(_ => new DbContext(new SqlitePlatform()));
		// Repositories are transient, so each resolution builds a new instance.
		serviceCollection.AddTransient<IChildrenRepository, ChildrenRepository>();
		serviceCollection.AddTransient<ISleepRepository, SleepRepository>();
		serviceCollection.AddTransient<ISleepPlaceRepository, SleepPlaceRepository>();
		serviceCollection.AddTransient<ISleepTagRepository, SleepTagRepository>();
		serviceCollection.AddTransient<IEventListSettingsRepository, EventListSettingsRepository>();
		serviceCollection.AddTransient<IShortReviewSettingsRepository, ShortReviewSettingsRepository>();
		serviceCollection.AddTransient<ISleepListSettingsRepository, SleepListSettingsRepository>();
		serviceCollection.AddTransient<INoteRepository, NoteRepository>();
		serviceCollection.AddTransient<IReleaseNotesRepository, ReleaseNotesRepository>();
		serviceCollection.AddTransient<IPlanningSleepRepository, PlanningSleepRepository>();
		serviceCollection.AddTransient<IAdvisersRepository, AdvisersRepository>();
		serviceCollection.AddTransient<IEventRepository, EventRepository>();
		serviceCollection.AddTransient<IEventCategoryRepository, EventCategoryRepository>();
		serviceCollection.AddTransient<ISleepNormsRepository, SleepNormsRepository>();
		serviceCollection.AddTransient<IBillingRepository, BillingRepository>();
	}

	private static void InitServices(IServiceCollection serviceCollection)
	{
		// The cache is the only singleton among the services, so its contents outlive the
		// transient services that use it.
		serviceCollection.AddSingleton<ICacheService, CacheService>();
		serviceCollection.AddTransient<IBillingFacade, BillingFacade>();
		serviceCollection.AddTransient<IStatsAreaFacade, StatsAreaFacade>();
		serviceCollection.AddTransient<INotificationsFacade, NotificationsFacade>();
		serviceCollection.AddTransient<IEventsReportService, EventsReportService>();
		serviceCollection.AddTransient<IAnalyticsService, AnalyticsService>();
		// These are registered by concrete type with no interface, so they can only be resolved by
		// class.
		serviceCollection.AddTransient<SleepReportMidByMidStrategy>();
		serviceCollection.AddTransient<SleepReportAfterNightStrategy>();
		serviceCollection.AddTransient<IPlanningSleepService, PlanningSleepService>();
		serviceCollection.AddTransient<ISleepPlaceService, SleepPlaceService>();
		serviceCollection.AddTransient<IEventService, EventService>();
		serviceCollection.AddTransient<IEventCategoryService, EventCategoryService>();
		serviceCollection.AddTransient<ISleepTagService, SleepTagService>();
		serviceCollection.AddTransient<ISleepService, SleepService>();
		serviceCollection.AddTransient<IFaqFacade, FaqFacade>();
		serviceCollection.AddTransient<IBackupFacade, BackupFacade>();
	}

	private static void MigrateDbFile()
	{
		var dbFileName = $"{DatabaseNames.TrackerDbName}.db";

		// On iOS the old file sat in Library, one level up from Documents; on other platforms it
		// sat in Documents itself.
		var oldDbPath = Infrastructure.Helpers.DeviceHelper.IsIos
			                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "..", "Library", dbFileName)
			                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), dbFileName);
		var newDbPath = Path.Combine(FileSystem.AppDataDirectory, dbFileName);
		// The move happens only when the old file exists and the new one does not, so an existing
		// database is never overwritten. It is skipped when both paths are the same.
		if (File.Exists(oldDbPath) && !File.Exists(newDbPath) && oldDbPath != newDbPath)
		{
			try
			{
				File.Move(oldDbPath, newDbPath);
				File.Delete(oldDbPath);
			}
			catch (Exception e)
			{
				// Failures are logged and swallowed so the container is still built.
				LogService.Current.Error(e);
			}
		}
	}
}
