/*
 * Defines the SQLite row types for sleep places, tags, release notes, norms, event categories,
 * food entries, day notes, sync blobs, children, purchases and advisers, all built on base classes
 * that supply an auto-increment key and a string SyncId. DataSyncKeys builds the string keys under
 * which sync blobs are stored, and turns the monthly sleep and event keys back into a year and
 * month. The file also holds small UI models: selectable list items that raise change
 * notifications, and date ranges. FutureSleepTimerTask runs from the app timer. It checks planned
 * sleeps for the cached child and, when it finds one and features and permissions allow, has the
 * notifications facade process future and regular sleep reminders.
 */
using System;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Db.ReleaseNotes;
using BabySleepTracker.Models.Db.Norms;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Db.DayNotes;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Db.Children;
using BabySleepTracker.Models.Db.Billing;
using BabySleepTracker.Models.Db.Adviser;

namespace BabySleepTracker.Models.Db.Sleeps
{
    [SQLite.Table("SleepPlaces")]
    public sealed class SleepPlaceDb : BabySleepTracker.Models.Db.Base.DbEntityOld
    {
        /// <summary>
        /// New places start with the default light and dark colors. Rows read back from the table
        /// keep their stored colors, because sqlite-net sets column values after it constructs the
        /// object.
        /// </summary>
        public SleepPlaceDb()
        {
            Color = BabySleepTracker.Infrastructure.Const.DefaultColors.PlaceLight;
            ColorDark = BabySleepTracker.Infrastructure.Const.DefaultColors.PlaceDark;
        }

        public string Header { get; set; }

        public int Order { get; set; }

        public string Color { get; set; }

        public string ColorDark { get; set; }
    }

    [SQLite.Table("SleepTags")]
    public sealed class SleepTagDb : BabySleepTracker.Models.Db.Base.DbEntityOld
    {
        public SleepTagDb()
        {
            Color = BabySleepTracker.Infrastructure.Const.DefaultColors.TagLight;
            ColorDark = BabySleepTracker.Infrastructure.Const.DefaultColors.TagDark;
        }

        public string Header { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Obsolete only raises a compile-time warning, so sqlite-net still maps Type as a column
        /// and existing rows keep their values.
        /// </summary>
        [Obsolete]
        public int Type { get; set; }
        public string Color { get; set; }
        public string ColorDark { get; set; }
    }
}

namespace BabySleepTracker.Models.Db.ReleaseNotes
{
    [SQLite.Table("ReleaseNotes")]
    public sealed class ReleaseNoteDb : BabySleepTracker.Models.Db.Base.DbEntity
    {
        /// <summary>
        /// Created defaults to the helper's current day. Setting ContentType to 0 gives the same
        /// value as the int default.
        /// </summary>
        public ReleaseNoteDb()
        {
            Created = BabySleepTracker.Infrastructure.Helpers.NodaTimeHelper.Today;
            ContentType = 0;
        }

        public DateTime Created { get; set; }

        public string Title { get; set; }

        public string Detail { get; set; }

        public bool IsClosed { get; set; }

        public int? LocalizationId { get; set; }

        public string AllowedCultures { get; set; }

        public string ForbiddenCultures { get; set; }

        public string AllowedPlatforms { get; set; }

        public string UniqueId { get; set; }

        public int ContentType { get; set; }

        public string Url { get; set; }
    }
}

namespace BabySleepTracker.Models.Db.Norms
{
    [SQLite.Table("SleepNorms")]
    public sealed class SleepNormDb : BabySleepTracker.Models.Db.Base.DbEntityOld
    {
        /// <summary>
        /// Every bound is nullable, so a norm can leave any minimum or maximum unset and store it
        /// as NULL. New norms start enabled.
        /// </summary>
        public SleepNormDb()
        {
            IsEnabled = true;
        }

        public int MonthMin { get; set; }

        public int MonthMax { get; set; }

        public int? NightSleepDurationMin { get; set; }

        public int? NightSleepDurationMax { get; set; }

        public int? NightSleepCountMin { get; set; }

        public int? NightSleepCountMax { get; set; }

        public double? DaySleepDurationMin { get; set; }

        public double? DaySleepDurationMax { get; set; }

        public int? DaySleepCountMin { get; set; }

        public int? DaySleepCountMax { get; set; }

        public int? WakeDurationMin { get; set; }

        public int? WakeDurationMax { get; set; }

        public int? DayWakeDurationMin { get; set; }

        public int? DayWakeDurationMax { get; set; }

        public int? NightWakeDurationMin { get; set; }

        public int? NightWakeDurationMax { get; set; }

        public bool IsEnabled { get; set; }
    }
}

namespace BabySleepTracker.Models.Db.Extensions
{
    public static class SleepItemDbExtensions
    {
        /// <summary>
        /// Compares the date part of StartTime with dateUtc using plain DateTime equality, which
        /// ignores Kind. dateUtc must therefore be a midnight value: a sleep starting at 23:30 on
        /// day D matches D at 00:00, but never D at 06:00.
        /// </summary>
        public static bool IsStartIn(this BabySleepTracker.Models.Db.Sleeps.SleepItemDb source, DateTime dateUtc)
        {
            return source.StartTime.Date == dateUtc;
        }

        /// <summary>
        /// A sleep with no EndTime, one still in progress, ends in no day, so this returns false.
        /// Otherwise it uses the same midnight comparison as IsStartIn.
        /// </summary>
        public static bool IsEndIn(this BabySleepTracker.Models.Db.Sleeps.SleepItemDb source, DateTime dateUtc)
        {
            if (source.EndTime.HasValue)
            {
                return source.EndTime.Value.Date == dateUtc;
            }
            return false;
        }
    }
}

namespace BabySleepTracker.Models.Db.Events
{
    [SQLite.Table("EventCategories")]
    public sealed class EventCategoryDb : BabySleepTracker.Models.Db.Base.DbEntityOld
    {
        public EventCategoryDb()
        {
            ColorString = BabySleepTracker.Infrastructure.Const.DefaultColors.CategoryLight;
            DarkColorString = BabySleepTracker.Infrastructure.Const.DefaultColors.CategoryDark;
        }

        public string Text { get; set; }

        public string ColorString { get; set; }

        public string DarkColorString { get; set; }

        public int Order { get; set; }
    }

    /// <summary>
    /// With no Table attribute, sqlite-net names this table after the class. Both offsets take the
    /// currently selected time-zone offset as a string, so EndOffset is filled in even while
    /// EndDate is still null.
    /// </summary>
    public sealed class SleepFoodDb : BabySleepTracker.Models.Db.Base.DbEntityWithChildIdOld
    {
        public SleepFoodDb() 
        {
            StartDate = BabySleepTracker.Infrastructure.Helpers.NodaTimeHelper.UtcNow;
            
            StartOffset = BabySleepTracker.Infrastructure.Helpers.TimeSpanHelper.TimeSpanToString(
                    BabySleepTracker.Infrastructure.Helpers.TimeZoneHelper.SelectedOffset);
                    
             EndOffset = BabySleepTracker.Infrastructure.Helpers.TimeSpanHelper.TimeSpanToString(
                    BabySleepTracker.Infrastructure.Helpers.TimeZoneHelper.SelectedOffset);
        }

        public DateTime StartDate { get; set; }

        public string StartOffset { get; set; }

        public DateTime? EndDate { get; set; }

        public string EndOffset { get; set; }

        public string Comment { get; set; }

        [Obsolete]
        public int CategoryId { get; set; }

        /// <summary>
        /// The string link to a category used for sync. It sits beside the obsolete int CategoryId,
        /// which remains a mapped column.
        /// </summary>
        public string CategoryIdForSync { get; set; }

        [Obsolete]
        public int? Type { get; set; }
    }
}

namespace BabySleepTracker.Models.Db.DayNotes
{
    [SQLite.Table("DayNotes")]
    public sealed class DayNoteDb : BabySleepTracker.Models.Db.Base.DbEntity
    {
        /// <summary>
        /// Unlike the other entities, day note colors come from literal hex strings here rather
        /// than from DefaultColors.
        /// </summary>
        public DayNoteDb()
        {
            Date = BabySleepTracker.Infrastructure.Helpers.NodaTimeHelper.Today;
            ColorLight = "#F5F5F5";
            ColorDark = "#46406B";
        }

        public DateTime Date { get; set; }

        public string Text { get; set; }

        public string ColorLight { get; set; }

        public string ColorDark { get; set; }

        [Obsolete]
        public int? DayStatus { get; set; }
    }
}

namespace BabySleepTracker.Models.Db.DataSync
{
    /// <summary>
    /// Holds one JSON blob per sync key. Key is indexed but not unique, so uniqueness depends on
    /// the code that writes rows. Both timestamps start at DateTime.MinValue, so any real timestamp
    /// compares as later.
    /// </summary>
    public sealed class DataSyncDb : BabySleepTracker.Models.Db.Base.DbEntity
    {
        public DataSyncDb()
        {
            LocalTimestamp = DateTime.MinValue;
            ServerTimestamp = DateTime.MinValue;
        }

        [SQLite.Indexed]
        public string Key { get; set; }

        public string JsonData { get; set; }

        public string Hash { get; set; }

        public DateTime LocalTimestamp { get; set; }

        public DateTime ServerTimestamp { get; set; }
    }

    /// <summary>
    /// Whole-collection blobs use the fixed keys. Sleeps and events are split by month using the
    /// prefixes plus a yyyyMM suffix.
    /// </summary>
    public static class DataSyncKeys
    {
        public const string ChildrenKey = "children";
        public const string PlanningSleepsKey = "planning_sleeps";
        public const string SleepListStatsKey = "sleep_stats";
        public const string EventListStatsKey = "event_stats";
        public const string ShortReviewStatsKey = "review_stats";
        public const string SleepPlacesKey = "places";
        public const string SleepTagsKey = "tags";
        public const string NotesKey = "day_notes";
        public const string NormsKey = "norms";
        public const string EventCategoriesKey = "event_categories";
        public const string SettingsKey = "settings";

        public const string SleepsKey = "SLEEP_";
        public const string EventsKey = "EVENTS_";

        /// <summary>
        /// Appends the year and a two-digit month to the prefix. For example, a date in month 4 of
        /// year 2030 gives "SLEEP_203004".
        /// </summary>
        public static string GetSleepsKey(DateTime date)
        {
            return SleepsKey + string.Format("{0}{1:D2}", date.Year, date.Month);
        }

        /// <summary>
        /// DateTimeOffset.Year and Month are read from the offset's own clock time, not UTC. So one
        /// instant can fall into different monthly keys depending on the offset it carries.
        /// </summary>
        public static string GetSleepsKey(DateTimeOffset date)
        {
            return SleepsKey + string.Format("{0}{1:D2}", date.Year, date.Month);
        }

        public static string GetEventsKey(DateTime date)
        {
            return EventsKey + string.Format("{0}{1:D2}", date.Year, date.Month);
        }

        public static string GetEventsKey(DateTimeOffset date)
        {
            return EventsKey + string.Format("{0}{1:D2}", date.Year, date.Month);
        }

        /// <summary>
        /// Removes every occurrence of prefix, not only a leading one, then reads the first four
        /// characters as the year and the next two as the month. For example, "SLEEP_203004"
        /// becomes "203004", which gives (2030, 4). A blank or shorter remainder falls back to the
        /// helper's current year and month. Non-digit characters make int.Parse throw, a null key
        /// throws on Replace, and string.Replace rejects an empty prefix.
        /// </summary>
        public static (int year, int month) GetYearAndMonth(string key, string prefix)
        {
            int year;
            int month;
            string str = key.Replace(prefix, "");
            if (!string.IsNullOrWhiteSpace(str) && str.Length >= 6)
            {
                year = int.Parse(str.Substring(0, 4));
                month = int.Parse(str.Substring(4, 2));
            }
            else
            {
                year = BabySleepTracker.Infrastructure.Helpers.NodaTimeHelper.Today.Year;
                month = BabySleepTracker.Infrastructure.Helpers.NodaTimeHelper.Today.Month;
            }
            return (year, month);
        }

        /// <summary>
        /// Applies the same blank and length test as GetYearAndMonth but checks no digits. So true
        /// only means GetYearAndMonth will try to parse rather than fall back to the current month.
        /// </summary>
        public static bool IsValidKey(string key, string prefix)
        {
            bool flag = false;
            string str = key.Replace(prefix, "");
            if (!string.IsNullOrWhiteSpace(str) && str.Length >= 6)
            {
                flag = true;
            }
            return flag;
        }
    }
}

namespace BabySleepTracker.Models.Db.Children
{
    [SQLite.Table("Children")]
    public sealed class ChildItemDb : BabySleepTracker.Models.Db.Base.DbEntityOld
    {
        public string Name { get; set; }

        public int Sex { get; set; }

        /// <summary>
        /// Property initializers give a new child today's date as birthday and the default child
        /// colors. Stored rows overwrite these when loaded.
        /// </summary>
        public DateTime Birthday { get; set; } = BabySleepTracker.Infrastructure.Helpers.NodaTimeHelper.Today;

        public bool IsSelected { get; set; }

        public string Color { get; set; } = BabySleepTracker.Infrastructure.Const.DefaultColors.ChildLight;

        public string DarkColor { get; set; } = BabySleepTracker.Infrastructure.Const.DefaultColors.ChildDark;
    }
}

namespace BabySleepTracker.Models.Db.Billing
{
    [SQLite.Table("Purchases")]
    public sealed class PurchaseDb : BabySleepTracker.Models.Db.Base.DbEntityOld
    {
        public string ProductId { get; set; }

        public int PurchaseState { get; set; }

        public int PurchaseType { get; set; }

        public DateTime? TransactionDate { get; set; }
    }
}

namespace BabySleepTracker.Models.Db.Base
{
    /// <summary>
    /// The ChildId integer and the ChildIdForSync string both link a row to its child; this variant
    /// keeps the older Id key.
    /// </summary>
    public abstract class DbEntityWithChildIdOld : BabySleepTracker.Models.Db.Base.DbEntityOld
    {
        public int ChildId { get; set; }

        public string ChildIdForSync { get; set; }
    }

    public abstract class DbEntityWithChildId : BabySleepTracker.Models.Db.Base.DbEntity
    {
        public int ChildId { get; set; }

        public string ChildIdForSync { get; set; }
    }

    /// <summary>
    /// The older base class keeps Id as the primary-key column. Its DbId is marked Ignore, so it
    /// adds no column and only mirrors Id. This lets callers read DbId from both the old and the
    /// new entity bases.
    /// </summary>
    public abstract class DbEntityOld : BabySleepTracker.Models.Db.Base.DbEntityWithSync
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }

        [SQLite.Ignore]
        public int DbId => Id;
    }

    /// <summary>
    /// The newer base class stores the auto-increment primary key directly in a column named DbId.
    /// </summary>
    public abstract class DbEntity : BabySleepTracker.Models.Db.Base.DbEntityWithSync
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int DbId { get; set; }
    }

    public abstract class DbEntityWithSync
    {
        /// <summary>
        /// SyncId is the string identity shared by every entity. FutureSleepTimerTask passes the
        /// cached child's SyncId on to the facades.
        /// </summary>
        public string SyncId { get; set; }
    }
}

namespace BabySleepTracker.Models.Db.Adviser
{
    /// <summary>
    /// With no Table attribute, the table name defaults to the class name.
    /// </summary>
    [Obsolete]
    public sealed class AdviserDb : BabySleepTracker.Models.Db.Base.DbEntity
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Description { get; set; }

        public string Image { get; set; }

        public string Site { get; set; }

        public string Instagram { get; set; }

        public string Facebook { get; set; }

        public string Telegram { get; set; }

        public string Vkontakte { get; set; }

        public string Viber { get; set; }

        public string Whatsapp { get; set; }

        public string Languages { get; set; }

        public DateTime? Start { get; set; }

        public DateTime? End { get; set; }
    }
}

namespace BabySleepTracker.Models.Common
{
    public sealed class AndroidConfig
    {
        public string AndroidNotificationChannelId { get; set; }
    }

    /// <summary>
    /// The constructor stores start and end as given, without checking that Start comes before End.
    /// </summary>
    public readonly struct DateRange
    {
        public DateRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime End { get; }
    }

    public readonly struct DateOffsetRange
    {
        public DateOffsetRange(DateTimeOffset start, DateTimeOffset end)
        {
            Start = start;
            End = end;
        }

        public DateTimeOffset Start { get; }

        public DateTimeOffset End { get; }
    }

    /// <summary>
    /// Resolves the platform model service through DependencyService on every read instead of
    /// caching the result.
    /// </summary>
    public sealed class IosConfig
    {
        public bool IsSmallScreen => Xamarin.Forms.DependencyService.Get<BabySleepTracker.Infrastructure.PlatformServices.IAppleModelService>().Is5SOrSE2016;
    }

    /// <summary>
    /// Adds a read-only typed Id to the base selectable item, set once in the constructor.
    /// </summary>
    public class SelectableItem<T>
        : BabySleepTracker.Models.Common.SelectableItem, BabySleepTracker.Infrastructure.Interfaces.ISelectable<T>
    {
        public SelectableItem(T id, string text, bool isSelected = false) : base(text, isSelected)
        {
            Id = id;
        }

        public T Id { get; }
    }

    /// <summary>
    /// Index, IsFirst, IsLast and IsSelected go through SetProperty, which raises PropertyChanged
    /// only when the value actually changes. Text is fixed at construction. Tag and TapCommand are
    /// plain properties and raise no notifications.
    /// </summary>
    public class SelectableItem :
        Xamarin.CommunityToolkit.ObjectModel.ObservableObject, BabySleepTracker.Infrastructure.Interfaces.ISelectable
    {
        private bool _isSelected;
        private int _index;
        private bool _isFirst;
        private bool _isLast;

        public string Text { get; }

        public object Tag { get; set; }

        public virtual bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public System.Windows.Input.ICommand TapCommand { get; set; }

        public int Index
        {
            get => _index;
            set => SetProperty(ref _index, value);
        }

        public bool IsFirst
        {
            get => _isFirst;
            set => SetProperty(ref _isFirst, value);
        }

        public bool IsLast
        {
            get => _isLast;
            set => SetProperty(ref _isLast, value);
        }

        /// <summary>
        /// IsSelected is assigned through the virtual property, so a derived override runs during
        /// base construction, before the derived constructor body.
        /// </summary>
        public SelectableItem(string text, bool isSelected = false)
        {
            Text = text;
            IsSelected = isSelected;
        }
    }

    public sealed class ContextMenuSelectableItem
        : BabySleepTracker.Models.Common.SelectableItem, BabySleepTracker.Models.Common.IContextMenuItem
    {
        /// <summary>
        /// IsDestruction defaults to false. The item is never selected at creation, because the
        /// base constructor is called with only the text.
        /// </summary>
        public ContextMenuSelectableItem(string text, bool isDestruction = false) : base(text)
        {
            IsDestruction = isDestruction;
        }

        public bool IsDestruction { get; set; }
    }
}

namespace BabySleepTracker.Models.Common.Timer
{
    public sealed class FutureSleepTimerTask : BabySleepTracker.Models.Common.Timer.IAppTimerTask
    {
        /// <summary>
        /// Both facades are resolved from the container when the task is constructed, so the
        /// container must be set up before an instance is created.
        /// </summary>
        private readonly BabySleepTracker.Infrastructure.Services.IFutureSleepFacade _futureSleepFacade = BabySleepTracker.Infrastructure.DependencyContainer.Current.Resolve<BabySleepTracker.Infrastructure.Services.IFutureSleepFacade>();
        private readonly BabySleepTracker.Features.Notifications.Infrastructure.INotificationsFacade _notificationsFacade = BabySleepTracker.Infrastructure.DependencyContainer.Current.Resolve<BabySleepTracker.Features.Notifications.Infrastructure.INotificationsFacade>();

        public async System.Threading.Tasks.Task ExecuteAsync()
        {
            // Nothing is checked when the planning feature is off or no child is cached.
            if (!BabySleepTracker.Infrastructure.Helpers.AppFeatures.WithPlanning)
                return;

            if (BabySleepTracker.Infrastructure.Data.Repositories.Children.ChildrenRepository.Cache == null)
                return;

            try
            {
                // The child's SyncId is read once, so both notification calls below use the same
                // child even if the cache changes while awaiting.
                var childId = BabySleepTracker.Infrastructure.Data.Repositories.Children.ChildrenRepository.Cache.SyncId;
                // The check runs on the thread pool so the synchronous facade call does not block
                // the caller.
                var hasSleep =
                    await System.Threading.Tasks.Task.Run(() => _futureSleepFacade.CheckFutureSleeps(childId));

                // Notification work needs three things: a found sleep, the notifications feature
                // and the paid version. The permission check comes last, so it runs only when all
                // three hold.
                if (hasSleep
                    && BabySleepTracker.Infrastructure.Helpers.AppFeatures.WithNotifications
                    && BabySleepTracker.Infrastructure.Helpers.AppFeatures.IsPaidVersion)
                {
                    if (await BabySleepTracker.Infrastructure.Helpers.PermissionHelper.CheckNotificationsAsync())
                    {
                        // The two calls are awaited in sequence, future sleeps first and then
                        // regular sleeps, so they never run at the same time.
                        await _notificationsFacade.ProcessFutureSleepAsync(childId);
                        await _notificationsFacade.ProcessRegularSleepAsync(childId);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so one failed run ends quietly and the
                // task can run again on the timer.
                BabySleepTracker.Infrastructure.Services.LogService.Current.Error(e);
            }
        }

        /// <summary>
        /// Order is a fixed 0 and is never null.
        /// </summary>
        public int? Order => 0;
    }
}
