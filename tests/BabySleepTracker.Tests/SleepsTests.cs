/*
 * The sleep area as a user works it through the host: the sleep list tab (start, the running timer,
 * stop, the day's wake windows and short review), the sleep editor, planned sleeps, places and
 * tags, and the Excel export; then the rules the list rests on, called directly.
 */
using BabySleepTracker.Features.Settings.SettingsCommonEditor;
using BabySleepTracker.Features.Settings.SettingsPlaces.List;
using BabySleepTracker.Features.Settings.SettingsRoot;
using BabySleepTracker.Features.Settings.SettingsSleeps;
using BabySleepTracker.Features.Settings.Tags.List;
using BabySleepTracker.Features.Sleeps.FutureSleepEditor;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Features.Sleeps.SleepEditor;
using BabySleepTracker.Features.Sleeps.SleepExcelExport;
using BabySleepTracker.Features.Sleeps.SleepList.Pages;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Infrastructure;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using ClosedXML.Excel;
using Xunit;

namespace BabySleepTracker.Tests;

/// <summary>
/// Several tests seed sleeps straight into the resolved ISleepRepository, tagged with the cached
/// child's ids, instead of entering them through the screens. Most tests end by asserting that
/// Session.Errors is empty.
/// </summary>
public sealed class SleepsTests : HostTestBase
{
    [Fact]
    public void SleepListStartsARunningSleepThatTheTimerRedrawsStopsItAndShowsTheDaysWakeWindows()
    {
        StartWithChild();
        var sleeps = DependencyContainer.Current.Resolve<ISleepRepository>();
        var yesterday = NodaTimeHelper.Today.AddDays(-1);
        var child = ChildrenRepository.Cache;
        // PastSleep sets only the times and the night flag, and the with copies add the cached
        // child's ids. The two one-hour sleeps fall on yesterday, 10:00–11:00 and 13:00–14:00.
        sleeps.AddOrUpdate(PastSleep(yesterday.AddHours(10), yesterday.AddHours(11)) with { ChildId = child.DbId, ChildIdForSync = child.SyncId });
        sleeps.AddOrUpdate(PastSleep(yesterday.AddHours(13), yesterday.AddHours(14)) with { ChildId = child.DbId, ChildIdForSync = child.SyncId });

        Session.Tap(LocalizedResources.SleepList_StartSleep);
        Session.WaitUntil(() => Session.Screen().Contains(LocalizedResources.SleepList_StopSleep));
        // The running sleep is fetched back and its start moved five minutes earlier, so the timer
        // has a duration in minutes to redraw.
        var running = sleeps.GetLastActiveSleep(ChildrenRepository.Cache.SyncId);
        running.Start = running.Start.AddMinutes(-5);
        // Started at night, it is a night sleep, and a night that ends before noon closes the day
        // before; as a day sleep it stays in the day on screen at any hour.
        running.IsNight = false;
        sleeps.AddOrUpdate(running);
        // Advancing the session two seconds lets the timer redraw the running cell.
        Session.Advance(TimeSpan.FromSeconds(2));
        // The running sleep's cell now counts from the earlier start (a minute may have turned meanwhile).
        Assert.Matches(@"сон:\s+[56] Минут", Session.Screen());

        Session.Tap(LocalizedResources.SleepList_StopSleep);
        Session.WaitUntil(() => Session.Screen().Contains(LocalizedResources.SleepList_StartSleep));
        Assert.Contains("item: " + LocalizedResources.Stats, Session.Screen());

        Session.Tap("[ic_arrow_left]");
        // Yesterday's wake between 11:00 and 13:00 spans two hours; WaitUntil polls for it after
        // the day switch.
        Session.WaitUntil(() => Session.Screen().Contains("item: 2 Часа"));
        Assert.Contains("item: 2 Часа", Session.Screen());
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void SleepEditorAddsAPastSleepRefusesAnEndBeforeItsStartEditsAndDeletesIt()
    {
        StartWithChild();
        var yesterday = NodaTimeHelper.Today.AddDays(-1);
        // The left arrow moves to the previous day, where the new sleep is added.
        Session.Tap("[ic_arrow_left]");
        Session.Tap("[ic_plus]");
        WaitFor<SleepEditorPage>();
        Session.Type(LocalizedResources.SleepEditor_Time_Start, "10:00");
        // An end of 09:00 on the same day as a 10:00 start must be refused with the Error2
        // validation text.
        Session.Type(LocalizedResources.SleepEditor_Time_End, "09:00");
        // The end date picker goes by the end time shown before it.
        Session.Type("09:00", yesterday.ToString("yyyy-MM-dd"));
        // The night switch may be on, depending on the time; it is switched off so the sleep saves
        // as a day sleep.
        if (Session.Screen().Contains(LocalizedResources.NightSleep + ": on"))
        {
            Session.Tap(LocalizedResources.NightSleep);
        }

        Session.Tap(LocalizedResources.Save_Verb);
        Session.WaitUntil(() => Session.Screen().Contains(LocalizedResources.SleepEditor_Validation_Sleep_Error2));
        Assert.Contains(LocalizedResources.SleepEditor_Validation_Sleep_Error2, Session.Screen());
        // Back closes the message and leaves the editor open with its values.
        Session.Back();

        Session.Type(LocalizedResources.SleepEditor_Time_End, "11:30");
        Session.Tap(LocalizedResources.Select_Verb);
        Session.Tap("Кровать");
        // Two buttons carry the Select text, and the "#2" suffix addresses the second one.
        Session.Tap(LocalizedResources.Select_Verb + " #2");
        Session.Tap("Счастливый");
        Session.Tap(LocalizedResources.Select_Verb);
        Session.Type(LocalizedResources.Comment, "спала хорошо");
        Session.Tap(LocalizedResources.Save_Verb);
        WaitFor<SleepListPage>();
        // 10:00 to 11:30 is 1 h 30 min. The row shows that duration first and the 10:00 start
        // last, with the place, tag and comment between.
        Assert.Contains("1 Час 30 Минут | 1 | Кровать | Счастливый | спала хорошо | 10:00", Session.Screen());

        Session.Tap("спала хорошо");
        Session.Tap(LocalizedResources.Edit_Verb);
        WaitFor<SleepEditorPage>();
        Session.Type(LocalizedResources.SleepEditor_Time_End, "12:15");
        Session.Tap(LocalizedResources.Save_Verb);
        WaitFor<SleepListPage>();
        // Moving the end to 12:15 gives 2 h 15 min.
        Assert.Contains("2 Часа 15 Минут", Session.Screen());

        Session.Tap("спала хорошо");
        Session.Tap(LocalizedResources.Edit_Verb);
        WaitFor<SleepEditorPage>();
        Session.Tap(LocalizedResources.Remove_Verb);
        Session.Tap("Да");
        WaitFor<SleepListPage>();
        Session.WaitUntil(() => !Session.Screen().Contains("спала хорошо"));
        Assert.DoesNotContain("спала хорошо", Session.Screen());
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void SleepEditorOpensASleepWhoseSuggestedEndPassesMidnight()
    {
        StartWithChild();
        // Two days back, the night sleep runs from 23:45 (23.75 h) to 00:30 of the next day (24.5
        // h), which is 45 minutes.
        var day = NodaTimeHelper.Today.AddDays(-2);
        var child = ChildrenRepository.Cache;
        DependencyContainer.Current.Resolve<ISleepRepository>()
            .AddOrUpdate(PastSleep(day.AddHours(23.75), day.AddHours(24.5), true) with { ChildId = child.DbId, ChildIdForSync = child.SyncId });
        Session.Tap("[ic_arrow_left]");
        Session.Tap("[ic_arrow_left]");
        // Two steps back reach that day, where the sleep's row shows 45 Минут.
        Session.Tap("45 Минут");
        Session.Tap(LocalizedResources.Edit_Verb);
        WaitFor<SleepEditorPage>();
        // The end picker's suggestion is 24:15; the editor still loads the whole sleep.
        Assert.True(Session.WaitUntil(() => Session.Screen().Contains($"time: {LocalizedResources.SleepEditor_Time_End}: 00:30")), Session.Screen());
        // The end date field, labelled by the 00:30 end time, must carry the next day's date.
        Assert.Contains($"date: 00:30: {day.AddDays(1):dd.MM.yyyy}", Session.Screen());
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void StartingASleepWhileANightSleepRunsShowsTheDayThatHoldsIt()
    {
        StartWithChild();
        var day = NodaTimeHelper.Today.AddDays(-3);
        var child = ChildrenRepository.Cache;
        // A night sleep started at 02:30 three days ago, with no end, so it is still running.
        var running = new SleepDto { ChildId = child.DbId, ChildIdForSync = child.SyncId, IsNight = true, Start = TimeZoneHelper.FromLocal(day.AddHours(2.5)) };
        DependencyContainer.Current.Resolve<ISleepRepository>().AddOrUpdate(running);

        Session.Tap(LocalizedResources.SleepList_StartSleep);
        // Starting a sleep while one is running offers Show, which takes the list to the running
        // sleep's day.
        Session.Tap(LocalizedResources.Show);
        var list = (SleepListViewModel)WaitFor<SleepListPage>().BindingContext;
        // A night past midnight belongs to the day before, unless days are counted from midnight.
        var shown = AppPreferences.DayCalculation == SleepDayCalculationEnum.Midnight ? day : day.AddDays(-1);
        // The check waits until the selected date is correct and a present cell with the running
        // sleep's start is in place.
        Assert.True(Session.WaitUntil(() => list.SelectedDate.Date == shown && list.Items.OfType<SleepCellItem>().Any(x => x.IsPresent && x.Start == running.Start)), Session.Screen());
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void InTheEveningYesterdaysSleepsStayDatedYesterdayWhileTodayHasNone()
    {
        StartWithChild();
        // A manual zone puts the local time at 20:xx, whatever the hour that the test runs.
        DateAndTimePreferences.TimeZone_TimeZoneMode = TimeZoneModeEnum.Manual;
        // Worked example: at 03:00 UTC, (20 − 3 + 36) % 24 − 12 = −7, so local time is 20:00 of
        // the day before; at 23:00 UTC, 33 % 24 − 12 = −3, which again gives 20:00. Adding 36
        // keeps the remainder non-negative, and the offset stays between −12 and +11 hours.
        TimeZoneHelper.SelectedOffset = TimeSpan.FromHours((20 - DateTime.UtcNow.Hour + 36) % 24 - 12);
        var yesterday = NodaTimeHelper.Today.AddDays(-1);
        var child = ChildrenRepository.Cache;
        var sleeps = DependencyContainer.Current.Resolve<ISleepRepository>();
        // Hours count from yesterday's midnight, so values past 24 fall today: 30.5 is 06:30 and
        // 34 is 10:00.
        void Add(double start, double end, bool isNight) => sleeps.AddOrUpdate(PastSleep(yesterday.AddHours(start), yesterday.AddHours(end), isNight) with { ChildId = child.DbId, ChildIdForSync = child.SyncId });
        // Sets the day calculation and asks the strategy for yesterday's items. At least one item
        // must be present, and every present item must be dated yesterday.
        void DatedYesterday(SleepDayCalculationEnum calculation)
        {
            AppPreferences.DayCalculation = calculation;
            var present = SleepListStrategy.Get().GetSleepsAndWakes(yesterday, child.SyncId).Where(x => x.IsPresent()).ToList();
            Assert.NotEmpty(present);
            Assert.All(present, x => Assert.Equal(yesterday, x.InputDate));
        }

        // Days from the first day sleep: yesterday's nap is the last sleep so far.
        Add(10, 11, false);
        DatedYesterday(SleepDayCalculationEnum.DayFirst);
        // Days from the night: last night and this morning's nap.
        Add(20, 30.5, true);
        Add(34, 35, false);
        DatedYesterday(SleepDayCalculationEnum.NightFirst);
    }

    [Fact]
    public void PlannedSleepIsAddedEditedAndRemovedOnTheList()
    {
        StartWithChild();
        Session.Tap("[ic_settings]");
        WaitFor<SleepSettingsPage>();
        // The planning option is tapped in sleep settings before the list's plus button offers
        // Add_PlanningSleep.
        Session.Tap(LocalizedResources.SleepPlanning);
        Session.Back();
        WaitFor<SleepListPage>();

        Session.Tap("[ic_plus]");
        Session.Tap(LocalizedResources.Add_PlanningSleep);
        WaitFor<FutureSleepEditorPage>();
        // Saving with the editor's defaults adds a planned sleep, which the list shows by its Rest
        // text.
        Session.Tap(LocalizedResources.Save_Verb);
        WaitFor<SleepListPage>();
        Session.WaitUntil(() => Session.Screen().Contains(LocalizedResources.Rest));
        Assert.Contains(LocalizedResources.Rest, Session.Screen());

        var later = NodaTimeHelper.Now.AddHours(2);
        Session.Tap(LocalizedResources.Rest);
        Session.Tap(LocalizedResources.Edit_Verb);
        WaitFor<FutureSleepEditorPage>();
        Session.Type(LocalizedResources.SleepEditor_Time_Start, later.ToString("HH:mm"));
        // The date field is labelled by the start time typed before it. The date is typed as well
        // because two hours ahead may fall on the next day.
        Session.Type(later.ToString("HH:mm"), later.ToString("yyyy-MM-dd"));
        Session.Tap(LocalizedResources.Save_Verb);
        WaitFor<SleepListPage>();
        // The item shows the planned start as HH:mm, followed by the Rest text.
        Session.WaitUntil(() => Session.Screen().Contains($"item: {later:HH:mm} | {LocalizedResources.Rest}"));
        Assert.Contains($"item: {later:HH:mm} | {LocalizedResources.Rest}", Session.Screen());

        Session.Tap(LocalizedResources.Rest);
        Session.Tap(LocalizedResources.Remove_Verb);
        Session.Tap("Да");
        Session.WaitUntil(() => !Session.Screen().Contains(LocalizedResources.Rest));
        Assert.DoesNotContain(LocalizedResources.Rest, Session.Screen());
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public void PlacesAndTagsAreAddedRenamedAndRemovedInTheirSettings()
    {
        StartWithChild();
        Session.Tap("Навигация");
        Session.Tap("Настройки");
        WaitFor<SettingsRootPage>();

        Session.Tap(LocalizedResources.SleepPlaces);
        WaitFor<SettingsPlacesPage>();
        AddRenameRemove<SettingsPlacesPage>("Гамак", "Гамак на даче");
        Session.Back();

        Session.Tap(LocalizedResources.Tags);
        WaitFor<TagsListPage>();
        AddRenameRemove<TagsListPage>("Зубки", "Режутся зубки");
        Assert.Empty(Session.Errors);
    }

    [Fact]
    public async Task SleepExcelExportWritesAWorkbookWithTheSleeps()
    {
        // The server listens on port 0, so the system picks a free port, and server.Urls gives the
        // bound address that HttpClientFacade points at for this test.
        await using var server = BabySleepTracker.Server.Program.Create(["--urls", "http://127.0.0.1:0"]);
        await server.StartAsync();
        HttpClientFacade.SetBaseAddress(server.Urls.First());
        try
        {
            StartWithChild();
            var yesterday = NodaTimeHelper.Today.AddDays(-1);
            var child = ChildrenRepository.Cache;
            DependencyContainer.Current.Resolve<ISleepRepository>()
                .AddOrUpdate(PastSleep(yesterday.AddHours(10), yesterday.AddHours(11)) with { ChildId = child.DbId, ChildIdForSync = child.SyncId });
            // Starting and stopping a sleep puts a sleep on today as well as yesterday's.
            Session.Tap(LocalizedResources.SleepList_StartSleep);
            Session.Tap(LocalizedResources.SleepList_StopSleep);
            Session.WaitUntil(() => Session.Screen().Contains(LocalizedResources.SleepList_StartSleep));

            // The range opens at the first sleep's day, takes no earlier day, and the next visit opens there again.
            Session.Tap("[ic_share]");
            var export = (SleepExcelExportViewModel)WaitFor<SleepExcelExportPage>().BindingContext;
            Assert.True(Session.WaitUntil(() => export.StartDate == yesterday));
            Session.Type("Интервал", yesterday.AddDays(-7).ToString("yyyy-MM-dd"));
            Assert.Equal(yesterday, export.StartDate);
            Session.Tap(LocalizedResources.Create_Verb);
            Session.Tap(LocalizedResources.AnotherOption);
            var shared = Path.Combine(DataDir, "shared");
            // Polls until an .xlsx file appears in the shared folder.
            Session.WaitUntil(() => Directory.Exists(shared) && Directory.GetFiles(shared, "*.xlsx").Any());

            using var workbook = new XLWorkbook(Directory.GetFiles(shared, "*.xlsx").Single());
            var texts = workbook.Worksheets.Single().CellsUsed().Select(x => x.GetString()).ToList();
            // Some used cell of the only sheet must hold the day or the night sleep-time text.
            Assert.Contains(texts, x => x.Contains(StringManager.GetSleepTimeString(false)) || x.Contains(StringManager.GetSleepTimeString(true)));
            Session.Back();
            // A second visit to the export page opens with StartDate at yesterday again.
            Session.Tap("[ic_share]");
            export = (SleepExcelExportViewModel)WaitFor<SleepExcelExportPage>().BindingContext;
            Assert.True(Session.WaitUntil(() => export.StartDate == yesterday));
            Assert.Empty(Session.Errors);
        }
        finally
        {
            // Runs even on failure: the base address is cleared and the server stopped, so later
            // tests are not left pointed at a stopped server.
            HttpClientFacade.SetBaseAddress(null);
            await server.StopAsync();
        }
    }

    /// <summary>Adds an entry on the settings list page T, renames it through its menu and removes it.</summary>
    private void AddRenameRemove<T>(string name, string renamed) where T : Xamarin.Forms.Page
    {
        Session.Tap("[ic_plus]");
        WaitFor<CommonEditorPage>();
        Session.Type(LocalizedResources.Title, name);
        Session.Tap(LocalizedResources.Save_Verb);
        WaitFor<T>();
        Assert.Contains($"item: {name}", Session.Screen());

        // Tapping the entry opens its menu, which offers Edit and Remove.
        Session.Tap(name);
        Session.Tap(LocalizedResources.Edit_Verb);
        WaitFor<CommonEditorPage>();
        Session.Type(LocalizedResources.Title, renamed);
        Session.Tap(LocalizedResources.Save_Verb);
        WaitFor<T>();
        Assert.Contains($"item: {renamed}", Session.Screen());

        Session.Tap(renamed);
        Session.Tap(LocalizedResources.Remove_Verb);
        Session.Tap("Да");
        Session.WaitUntil(() => !Session.Screen().Contains(renamed));
        Assert.DoesNotContain(renamed, Session.Screen());
    }

    /// <summary>
    /// Builds a sleep from local times through TimeZoneHelper.FromLocal, with no child ids. The
    /// host tests add the ids with a with copy, while the rule tests use the sleep as built.
    /// </summary>
    internal static SleepDto PastSleep(DateTime start, DateTime end, bool isNight = false) => new()
    {
        Start = TimeZoneHelper.FromLocal(start),
        End = TimeZoneHelper.FromLocal(end),
        IsNight = isNight
    };
}

/// <summary>The rules the sleep list rests on: wake windows, the longest wake, day boundaries, night time.</summary>
[Collection(HostCollection.Name)]
public sealed class SleepRuleTests
{
    [Fact]
    public void WakeWindowLiesBetweenTwoSleepsAndIsNightOnlyBetweenTwoNightSleeps()
    {
        // A fixed date keeps these rules independent of today.
        var day = new DateTime(2026, 3, 5);
        var first = SleepsTests.PastSleep(day.AddHours(10), day.AddHours(11));
        var second = SleepsTests.PastSleep(day.AddHours(13), day.AddHours(14));
        var night = SleepsTests.PastSleep(day.AddHours(20), day.AddHours(23), true);
        var nightAfter = SleepsTests.PastSleep(day.AddHours(23).AddMinutes(30), day.AddDays(1).AddHours(6), true);

        // The sleeps are day sleeps at 10–11 and 13–14, then night sleeps at 20–23 and 23:30–06:00
        // of the next day.
        var items = Probe.Wakes(first, second, night, nightAfter);

        // Four sleeps and the three wakes between them make seven items.
        Assert.Equal(7, items.Count);
        var wakes = items.OfType<IWake>().ToList();
        Assert.Equal((first.End.Value, second.Start, false), (wakes[0].Start, wakes[0].End.Value, wakes[0].IsNight));
        Assert.Equal((second.End.Value, night.Start, false), (wakes[1].Start, wakes[1].End.Value, wakes[1].IsNight));
        // Only the wake between the two night sleeps, 23:00–23:30, is a night wake.
        Assert.Equal((night.End.Value, nightAfter.Start, true), (wakes[2].Start, wakes[2].End.Value, wakes[2].IsNight));
        // A sleep starting at 10:30 overlaps the first sleep, which ends at 11:00. No wake is put
        // between them, so two items remain.
        Assert.Equal(2, Probe.Wakes(first, SleepsTests.PastSleep(day.AddHours(10).AddMinutes(30), day.AddHours(12))).Count);
    }

    [Fact]
    public void LongestWakeCheckIsStrictAndMeasuresFromTheEarlierTime()
    {
        var end = new DateTimeOffset(2026, 3, 5, 20, 0, 0, TimeSpan.Zero);

        // 11 h 59 min is under 12 hours, but exactly 12 hours fails, so the limit is strict; 30
        // hours fails a 20-hour limit.
        Assert.True(Probe.ShortEnough(end, end.AddHours(11).AddMinutes(59), 12));
        Assert.False(Probe.ShortEnough(end, end.AddHours(12), 12));
        Assert.False(Probe.ShortEnough(end, end.AddHours(30), 20));
    }

    [Fact]
    public void DayBoundariesDateThePreviousDaysItemsBeforeTheSelectedDayAndDrawABorderBetweenDays()
    {
        var selected = new DateTime(2026, 3, 5);
        // Five items that carry only a time state: two past, two present and one future.
        var items = new[] { TimeStateEnum.Past, TimeStateEnum.Past, TimeStateEnum.Present, TimeStateEnum.Present, TimeStateEnum.Future }
            .Select(x => (ISleepOrWake)new SleepDto { TimeState = x })
            .ToList();

        Probe.Dates(selected, items);

        // Past items are dated the day before the selected day, present ones the selected day, and
        // the future one the day after.
        Assert.Equal(new[] { 4, 4, 5, 5, 6 }, items.Select(x => x.InputDate.Day));
        // Borders come after index 1, the last past item, and after index 3, the last present one;
        // without the future item only the first border remains.
        Assert.Equal(new[] { 1, 3 }, Probe.Borders(selected, items));
        Assert.Equal(new[] { 1 }, Probe.Borders(selected, items.Take(4).ToList()));
    }

    [Fact]
    public void NightTimeLiesOutsideTheDayBoundsWhichCountAsDay()
    {
        // Both bounds count as day, and one minute outside either bound is night.
        var start = DayTimeHelper.DayTimeStart;
        var end = DayTimeHelper.DayTimeEnd;

        Assert.False(DayTimeHelper.IsNightTime(start));
        Assert.False(DayTimeHelper.IsNightTime(end));
        Assert.True(DayTimeHelper.IsNightTime(start - TimeSpan.FromMinutes(1)));
        Assert.True(DayTimeHelper.IsNightTime(end + TimeSpan.FromMinutes(1)));
    }

    /// <summary>Reaches the list strategy's shared steps; it builds no list itself.</summary>
    private sealed class Probe : SleepListStrategy
    {
        /// <summary>
        /// The base dependencies are passed as null because only the static helpers are reached.
        /// </summary>
        private Probe() : base(null, null)
        {
        }

        public static IReadOnlyList<ISleepOrWake> Wakes(params ISleep[] ordered) => InsertWakes(ordered).ToList();

        public static void Dates(DateTime date, IReadOnlyList<ISleepOrWake> items) => SetInputDate(date, items);

        /// <summary>The places in the list after which a day border comes.</summary>
        public static IReadOnlyList<int> Borders(DateTime date, IReadOnlyList<ISleepOrWake> items)
        {
            // The counters are shared by ref across one pass over the items and start at zero for
            // each call.
            int past = 0, present = 0;
            // An item's index is kept when GetDayBorderCell returns a cell for it.
            return items.Select((x, i) => GetDayBorderCell(date, x, items, ref past, ref present) == null ? -1 : i).Where(i => i >= 0).ToList();
        }

        public static bool ShortEnough(DateTimeOffset start, DateTimeOffset end, int hours) => MaxWakeDurationCheck(start, end, hours);

        /// <summary>
        /// The abstract list members must be overridden but are never used here, so they throw.
        /// </summary>
        public override IReadOnlyList<CellItemBase> GetCells(DateTime selectedDate, IReadOnlyList<ISleepOrWake> sleepsAndWakes) =>
            throw new NotSupportedException();

        public override IReadOnlyList<ISleepOrWake> GetSleepsAndWakes(DateTime selectedDate, string childId) =>
            throw new NotSupportedException();
    }
}
