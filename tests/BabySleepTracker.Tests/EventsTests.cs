/*
 * Events as a user works with them from the app's start: the event list tab with its gaps, filter
 * and timer, the event editor, event settings with the categories, the event stats settings and
 * the event Excel export. Then the rules the list rests on (which events make a day when days
 * start at midnight, the gaps between events of one category) and the editor's validation, run
 * directly on the app's own classes.
 */
using BabySleepTracker.Features.Events.EventEditor;
using BabySleepTracker.Features.Events.EventExcelExport;
using BabySleepTracker.Features.Events.EventList;
using BabySleepTracker.Features.Events.EventList.ViewModels.Items;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Features.Settings.SettingsCommonEditor;
using BabySleepTracker.Features.Settings.SettingsEvents.Main;
using BabySleepTracker.Features.Settings.SettingsEventsCategories;
using BabySleepTracker.Features.Settings.SettingsEventsStats;
using BabySleepTracker.Host;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Infrastructure;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using ClosedXML.Excel;
using Xunit;

namespace BabySleepTracker.Tests;

/// <summary>
/// Each test starts a first launch through StartWithChild on its own data folder, so stored events,
/// categories and preferences changed by one test are not seen by the next.
/// </summary>
public sealed class EventsTests : HostTestBase
{
    /// <summary>
    /// Resolved on each access through the static DependencyContainer.Current rather than kept, so
    /// each use reaches whichever container is current at that moment.
    /// </summary>
    private static IEventRepository Events => DependencyContainer.Current.Resolve<IEventRepository>();

    /// <summary>
    /// Maps a category's display text to its cache key, which EventDto takes as CategoryId. Single
    /// throws when no category, or more than one, carries that text, so only distinct names work
    /// here; after a rename the old text no longer finds the category.
    /// </summary>
    private static string CategoryId(string text) => EventCategoryRepository.Cache.Single(x => x.Value.Text == text).Key;

    /// <summary>
    /// Walks the first launch to the main shell with a child saved, then switches to the events tab
    /// and returns that page once it is in front.
    /// </summary>
    private EventListPage OpenEventList()
    {
        StartWithChild();
        Session.Tap("События");
        return WaitFor<EventListPage>();
    }

    [Fact]
    public void EventListShowsTheDaysEventsWithTheGapBetweenThemFollowsTheFilterAndTheTimer()
    {
        var page = OpenEventList();
        // The view model is read directly so that the assertions can inspect the list's items, not
        // only the rendered text.
        var list = (EventListViewModel)page.BindingContext;
        Session.Tap("Добавить событие");
        // Choosing a category in this menu adds the event at once, without the editor. The list
        // fills off the main thread, hence the wait before reading it.
        Session.Tap("Кормление");
        Assert.True(Session.WaitUntil(() => list.Items.OfType<EventCellItem>().Any()));
        // Single also asserts that exactly one event cell exists at this point.
        var added = list.Items.OfType<EventCellItem>().Single().InnerItem;

        // An event stored meanwhile (as the widget does) comes with the list timer's next tick,
        // with the gap from its end to the start of the one added above.
        var end = added.Start.AddMinutes(-1);
        // Stored through the repository, not the UI, under the cached child's ids so that the list
        // counts it as the current child's. If the added event starts at 12:00, this one runs
        // 11:58–11:59, and the gap expected below runs 11:59–12:00.
        Events.AddOrUpdate(new EventDto
        {
            ChildId = ChildrenRepository.Cache.DbId,
            ChildIdForSync = ChildrenRepository.Cache.SyncId,
            CategoryId = CategoryId("Кормление"),
            Start = end.AddMinutes(-1),
            End = end
        });
        // Moving the session clock is what lets the timer fire. Without it the stored event would
        // not be picked up and the wait below would fail.
        Session.Advance(TimeSpan.FromSeconds(1));
        Assert.True(Session.WaitUntil(() => list.Items.OfType<EventCellItem>().Count() == 2));
        // The gap must span exactly from the stored event's end to the added event's start. An
        // off-by-one in either bound fails the match.
        Assert.Contains(list.Items.OfType<EventGapCellItem>(), x => x.InnerItem.Start == end && x.InnerItem.End == added.Start);

        // The filter hides the categories left out.
        Session.Tap("[ic_filter_empty]");
        // Both events are feedings, so once feeding is out of the filter no event cell may remain.
        Session.Tap("Кормление");
        Session.Tap("Выбрать");
        Assert.True(Session.WaitUntil(() => !list.Items.OfType<EventCellItem>().Any()));
        // No error may have been recorded by the session at any point in the test.
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void EventEditorAddsEditsAndDeletesAnEventAndRefusesOneOverFiveHours()
    {
        OpenEventList();
        // Yesterday, so that the times below are past at any hour.
        Session.Tap("[ic_arrow_left]");
        // The plus opens the editor for the day now shown, which is yesterday.
        Session.Tap("[ic_plus]");
        WaitFor<EventEditorPage>();
        Session.Type("Начало", "10:00");
        Session.Type("Окончание", "10:20");
        Session.Tap("Сохранить");
        WaitFor<EventListPage>();
        // No category is chosen, so the new event takes feeding, as the label shows. 10:00 to
        // 10:20 gives the 20 minutes.
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Кормление: 20 Минут")));

        Session.Tap("Кормление: 20");
        Session.Tap("Редактировать");
        WaitFor<EventEditorPage>();
        // Tapping the category field opens the choice, and the break category replaces feeding on
        // the same event.
        Session.Tap("Кормление");
        Session.Tap("Перерыв");
        Session.Tap("Сохранить");
        WaitFor<EventListPage>();
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Перерыв: 20 Минут")));
        // The old label is gone, so the edit changed the stored event rather than adding a second
        // one.
        Assert.DoesNotContain("Кормление", Session.Screen());

        Session.Tap("[ic_plus]");
        WaitFor<EventEditorPage>();
        Session.Type("Начало", "11:00");
        // 11:00 to 16:30 is five and a half hours, over the limit, so saving shows the validation
        // message instead of closing the editor.
        Session.Type("Окончание", "16:30");
        Session.Tap("Сохранить");
        Assert.Contains(LocalizedResources.EventEditor_Validation_2, Session.Screen());
        Session.Tap("Ок");
        // The alert is dismissed and the editor is left unsaved; the list must still hold only the
        // break.
        Session.Back();
        WaitFor<EventListPage>();

        Session.Tap("Перерыв: 20");
        Session.Tap("Удалить");
        Assert.True(Session.WaitUntil(() => !Session.Screen().Contains("Перерыв")));
        // The deletion is checked in storage, not only on screen: no event of this child is left.
        Assert.Empty(Events.All(x => x.ChildIdForSync == ChildrenRepository.Cache.SyncId));

        // An event running past midnight keeps its start date.
        Session.Tap("[ic_arrow_left]");
        Session.Tap("[ic_plus]");
        WaitFor<EventEditorPage>();
        Session.Type("Начало", "23:30");
        // An end earlier than the start is taken as the next day. 23:30 to 00:20 makes 50 minutes,
        // all counted on the start's day.
        Session.Type("Окончание", "00:20");
        Session.Tap("Сохранить");
        WaitFor<EventListPage>();
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Общая: 50 Минут")));
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void EventSettingsSetTheDayAndTheCategoriesAreAddedRecolouredRenamedAndRemoved()
    {
        OpenEventList();
        Session.Tap("[ic_settings]");
        WaitFor<EventSettingsPage>();
        Session.Tap("Сутки ведутся");
        Session.Tap("Подобное точному времени");
        // The choice is stored in the preference as soon as it is tapped, with no separate save.
        Assert.Equal(EventDayCalculationEnum.SimilarSleeps, EventPreferences.EventDayCalculation);
        Session.Tap("Нумерация событий");
        Session.Tap("Отключена");
        Assert.Equal(EventNumberingTypeEnum.None, EventPreferences.EventNumberingType);

        Session.Tap("События #2");
        WaitFor<SettingsEventsCategoriesPage>();
        Session.Tap("[ic_plus]");
        WaitFor<CommonEditorPage>();
        Session.Type("Заголовок", "Прогулка");
        // These taps open the colour choice and pick a palette entry. The colour is confirmed and
        // then the category is saved, hence two saves.
        Session.Tap("[#");
        Session.Tap("Цвета");
        Session.Tap("[#FF008000]");
        Session.Tap("Сохранить");
        Session.Tap("Сохранить");
        WaitFor<SettingsEventsCategoriesPage>();
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Прогулка")));
        // The colour is stored in the same #AARRGGBB text that the tapped swatch shows.
        Assert.Equal("#FF008000", EventCategoryRepository.Cache.Values.Single(x => x.Text == "Прогулка").ColorLight);

        // Taken before the rename, because CategoryId looks categories up by text and the text
        // changes below.
        var walkId = CategoryId("Прогулка");
        // A lambda, so that the count can be taken again after the rename and compared with the
        // one taken before it.
        var walkStats = () => DependencyContainer.Current.Resolve<IEventStatsRepository>().All().Count(x => x.EventCategoryIdForSync == walkId);
        var statsCount = walkStats();
        Session.Tap("Прогулка");
        Session.Tap("Редактировать");
        WaitFor<CommonEditorPage>();
        Session.Type("Заголовок", "Прогулка в парке");
        Session.Tap("Сохранить");
        WaitFor<SettingsEventsCategoriesPage>();
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Прогулка в парке")));
        // The same count after the rename shows that renaming neither adds nor drops the
        // category's stats entries.
        Assert.Equal(statsCount, walkStats());

        Session.Tap("Другое");
        Session.Tap("Удалить");
        Assert.True(Session.WaitUntil(() => !Session.Screen().Contains("Другое")));
        // The remaining categories in their Order: the new category comes after the default ones,
        // and the removed one leaves no gap in the sequence.
        Assert.Equal(new[] { "Кормление", "Перерыв", "Прогулка в парке" }, EventCategoryRepository.Cache.Values.OrderBy(x => x.Order).Select(x => x.Text));

        // With the numbering off the list numbers no event.
        Session.Back();
        Session.Back();
        var list = (EventListViewModel)WaitFor<EventListPage>().BindingContext;
        // The list reloads for the changed categories and takes no tap until it is done.
        Assert.True(Session.WaitUntil(() => !list.InputTransparent));
        Session.Tap("Добавить событие");
        Session.Tap("Кормление");
        Assert.True(Session.WaitUntil(() => list.Items.OfType<EventCellItem>().Any()));
        // With numbering off, the event cell carries no Order at all, not a number.
        Assert.Null(list.Items.OfType<EventCellItem>().Single().Order);
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void EventStatsSettingsNameEachCategoryAndMoveADisabledOneToTheInactiveTab()
    {
        OpenEventList();
        Session.Tap("[ic_settings]");
        Session.Tap("Статистика #2");
        WaitFor<SettingsEventsStatsPage>();
        // Each stats entry is named by its category and kind. The wait covers the page loading its
        // entries.
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Кормление: общая")));
        Assert.Contains("Другое (продолжительность): За ночь", Session.Screen());

        Session.Tap("Кормление: общая");
        Session.Tap("Выключить");
        // Disabling takes the entry off the active tab; it must then show on the inactive one.
        Assert.True(Session.WaitUntil(() => !Session.Screen().Contains("Кормление: общая")));
        Session.Tap("Неактивный");
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains("Кормление: общая")));
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void EventExcelExportSharesAWorkbookThatHoldsTheEvents()
    {
        // Port 0 lets the system choose a free port. server.Urls then gives the address actually
        // bound, and the app's REST client is pointed at it before the launch.
        var server = Server.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
        server.StartAsync().GetAwaiter().GetResult();
        try
        {
            HttpClientFacade.SetBaseAddress(server.Urls.First());
            OpenEventList();
            // A feeding on the day of the first sleep, yesterday; the last events report was of today alone.
            var yesterday = NodaTimeHelper.Today.AddDays(-1);
            var child = ChildrenRepository.Cache;
            // A sleep yesterday makes yesterday a day the export can start from. The `with` copy
            // sets the ids of this test's child on it.
            DependencyContainer.Current.Resolve<ISleepRepository>()
                .AddOrUpdate(SleepsTests.PastSleep(yesterday.AddHours(8), yesterday.AddHours(9)) with { ChildId = child.DbId, ChildIdForSync = child.SyncId });
            // Stored directly with local times converted through TimeZoneHelper.FromLocal, so the
            // feeding runs 10:00–11:00 yesterday in local time.
            Events.AddOrUpdate(new EventDto
            {
                ChildId = child.DbId,
                ChildIdForSync = child.SyncId,
                CategoryId = CategoryId("Кормление"),
                Start = TimeZoneHelper.FromLocal(yesterday.AddHours(10)),
                End = TimeZoneHelper.FromLocal(yesterday.AddHours(11))
            });
            // With a last period of zero days, the export page proposes today as its start, which
            // the wait below checks.
            EventExcelReportPreferences.EventsReportLastPeriodInDays = 0;
            Session.Tap("Добавить событие");
            Session.Tap("Перерыв");
            Session.Tap("[ic_share]");
            var export = (EventExcelExportViewModel)WaitFor<EventExcelExportPage>().BindingContext;
            Assert.True(Session.WaitUntil(() => export.StartDate == NodaTimeHelper.Today));
            // Typing yesterday into the interval must move StartDate too, so the report covers
            // yesterday's feeding as well as today's break.
            Session.Type("Интервал", yesterday.ToString("yyyy-MM-dd"));
            Assert.Equal(yesterday, export.StartDate);
            Session.Tap("Создать");
            Session.Tap("Поделиться");

            var shared = Path.Combine(DataDir, "shared");
            // The shared copy lands under the test's data folder. The wait covers the report being
            // built off the main thread, and Single below also asserts that only one workbook was
            // shared.
            Assert.True(Session.WaitUntil(() => Directory.Exists(shared) && Directory.GetFiles(shared, "*.xlsx").Any()));
            using var workbook = new XLWorkbook(Directory.GetFiles(shared, "*.xlsx").Single());
            // Cells starting with each category name show that events of both days reached the
            // first sheet.
            Assert.Contains(workbook.Worksheet(1).CellsUsed(), x => x.GetString().StartsWith("Перерыв"));
            Assert.Contains(workbook.Worksheet(1).CellsUsed(), x => x.GetString().StartsWith("Кормление"));
            Assert.Empty(Session.Errors);
        }
        finally
        {
            // Stopped in finally, so that a failing assertion does not leave the server running
            // into the next test.
            server.StopAsync().GetAwaiter().GetResult();
        }
    }
}

/// <summary>
/// The list's rules on the app's own strategies and validator, with events stored for a child of
/// each test's own (one app start for all, no user steps).
/// </summary>
[Collection(HostCollection.Name)]
public sealed class EventRulesTests : IClassFixture<EventRulesTests.App>
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test stores its events under a
    /// child id of its own. The shared app's store then holds no other test's events for that
    /// child.
    /// </summary>
    private readonly string _child = Guid.NewGuid().ToString("N");

    public EventRulesTests(App app)
    {
    }

    /// <summary>
    /// Class fixture: xUnit creates it once for all tests of the class. It starts one app session
    /// on a fresh temp folder and stops it after the last test.
    /// </summary>
    public sealed class App : IDisposable
    {
        private readonly HostSession _session = Program.CreateSession();
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "bst-tests", Guid.NewGuid().ToString("N"));

        public App() => _session.Start(_dataDir);

        public void Dispose() => _session.Stop();
    }

    private static EventListStrategy Midnight => EventListStrategy.Get(EventDayCalculationEnum.FromMidnight);

    /// <summary>
    /// Local time at the given hours from the day's midnight, converted to an offset. Values
    /// outside 0–24 reach neighbouring days: At(day, -0.5) is 23:30 the day before, and At(day, 25)
    /// is 01:00 the day after.
    /// </summary>
    private static DateTimeOffset At(DateTime day, double hours) => TimeZoneHelper.FromLocal(day.AddHours(hours));

    /// <summary>
    /// Stores an event for this test's child only. The category ids are plain strings that exist
    /// only for these tests, not cache keys.
    /// </summary>
    private EventDto Add(DateTimeOffset start, DateTimeOffset? end, string category = "feeding")
    {
        var dto = new EventDto { ChildIdForSync = _child, CategoryId = category, Start = start, End = end };
        DependencyContainer.Current.Resolve<IEventRepository>().AddOrUpdate(dto);
        return dto;
    }

    /// <summary>
    /// Reduces items to comparable text such as "event:13 23:30-14 00:30 gap:14 00:30-14 08:00".
    /// Assert.Equal then compares kind and times rather than object identity, and a failure shows
    /// the whole sequence.
    /// </summary>
    private static string Shape(IEnumerable<IEventOrGap> items) =>
        string.Join(" ", items.Select(x => $"{(x is IEventGap ? "gap" : "event")}:{x.Start:dd HH:mm}-{x.End:dd HH:mm}"));

    [Fact]
    public void AMidnightDayHoldsTheEventRunningIntoItAndClosesWithAGapToMidnightWhenTheNextDayGoesOn()
    {
        var day = NodaTimeHelper.Today.AddDays(-3);
        // 22:00–22:30 the day before lies wholly before midnight and must not appear.
        Add(At(day, -2), At(day, -1.5));
        // 23:30–00:30 runs into the day, so it is listed first, and no gap opens from midnight
        // before it.
        var overMidnight = Add(At(day, -0.5), At(day, 0.5));
        var morning = Add(At(day, 8), At(day, 8.25));
        // 01:00 the day after means the next day goes on, so the day closes with a gap from 08:15
        // to midnight, At(day, 24).
        Add(At(day, 25), At(day, 25.1));

        var items = Midnight.GetEventsAndGapes(day, _child);

        Assert.Equal(Shape(new IEventOrGap[]
        {
            overMidnight,
            new EventGapDto(overMidnight.End.Value, morning.Start),
            morning,
            new EventGapDto(morning.End.Value, At(day, 24))
        }), Shape(items));
    }

    [Fact]
    public void AMidnightDayOpensWithAGapFromMidnightUnlessTheEventBeforeIsTwentyHoursOrMoreAway()
    {
        var day = NodaTimeHelper.Today.AddDays(-6);
        // 23:00–23:15 the day before ends 45 minutes before midnight, under twenty hours, so the
        // day opens with a gap from 00:00 to 01:00.
        Add(At(day, -1), At(day, -0.75));
        var first = Add(At(day, 1), At(day, 1.5));
        Assert.Equal(Shape(new IEventOrGap[] { new EventGapDto(At(day, 0), first.Start), first }),
            Shape(Midnight.GetEventsAndGapes(day, _child)));

        var later = NodaTimeHelper.Today.AddDays(-9);
        // This event starts twenty hours before midnight and ends twenty hours before the lone
        // event starts, so at exactly twenty hours no opening gap is made. The lone event has no
        // end and no next day follows, so no closing gap either.
        Add(At(later, -20), At(later, -19.5));
        var alone = Add(At(later, 0.5), null);
        Assert.Equal(Shape(new IEventOrGap[] { alone }), Shape(Midnight.GetEventsAndGapes(later, _child)));
    }

    [Fact]
    public void GapsRunBetweenTheEventsOfTheCategoriesShown()
    {
        var day = NodaTimeHelper.Today.AddDays(-12);
        // This child has no event before this day, so the day opens without a gap, and nothing
        // follows it, so it closes without one.
        var first = Add(At(day, 10), At(day, 10.25), "feeding");
        var other = Add(At(day, 10.5), At(day, 10.75), "walk");
        var second = Add(At(day, 11), At(day, 11.25), "feeding");

        Assert.Equal(Shape(new IEventOrGap[]
        {
            first, new EventGapDto(first.End.Value, other.Start), other, new EventGapDto(other.End.Value, second.Start), second
        }), Shape(Midnight.GetEventsAndGapes(day, _child)));
        // Filtered to feeding, the walk and both gaps around it drop out, and one gap spans
        // 10:15–11:00 between the two feedings.
        Assert.Equal(Shape(new IEventOrGap[] { first, new EventGapDto(first.End.Value, second.Start), second }),
            Shape(Midnight.GetEventsAndGapes(day, _child, "feeding")));
    }

    [Fact]
    public void TheValidatorRefusesAFutureEndAndAnEventOverlappingAnotherButNotItself()
    {
        // The current child is pointed at this test's child for the checks below. It is cleared in
        // finally, even when an assert fails, because the app is shared by the class's tests.
        ChildrenRepository.Cache = new ChildDto { SyncId = _child };
        try
        {
            var yesterday = NodaTimeHelper.Today.AddDays(-1);
            var stored = Add(At(yesterday, 10), At(yesterday, 11));

            // An end an hour after now lies in the future, which yields this message even though
            // the start is in the past.
            Assert.Equal(LocalizedResources.EventEditor_Validation_3, EventsValidator.Validate(At(yesterday, 12), TimeZoneHelper.Now().AddHours(1), 0));
            // 10:30–12:00 overlaps the stored 10:00–11:00. Id 0 stands for a new event, so the
            // stored one counts against it.
            Assert.NotEmpty(EventsValidator.Validate(At(yesterday, 10.5), At(yesterday, 12), 0));
            // The same times under the stored event's own id: the only overlap is the event
            // itself, so no message is returned.
            Assert.Empty(EventsValidator.Validate(At(yesterday, 10.5), At(yesterday, 12), stored.DbId));
            // 12:00–12:30 starts after the stored event ends, so it passes.
            Assert.Empty(EventsValidator.Validate(At(yesterday, 12), At(yesterday, 12.5), 0));
        }
        finally
        {
            ChildrenRepository.Cache = null;
        }
    }
}
